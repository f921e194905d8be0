/*
 * Player plane with up to three wingman slots found under its Wingman child. Init places the
 * plane, sets up animation and collider, and records each slot it finds with a 0 (free) or 1
 * (filled) flag and its local position. AddWingman fills one free slot per call, spawning a prop
 * through PlaneSectionManager for the left and right slots. DestroyWingman frees a slot and drops
 * inactive wingman transforms, and RecycleWingmans despawns the active ones. Instance is assigned
 * from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanePlayer : ItemBase
{
    const string WingmanNode = "Wingman/";
    const string LeftWingman = "LeftWingman";
    const string RightWingman = "RightWingman";
    const string TristateWingman = "TristateWingman";

    List<Transform> ListWingman;
    Dictionary<string, int> dicWingman;
    Dictionary<string, Vector3> dicWingmanPos;

    List<Transform> ListTfWingman;
    List<Transform> preRemoveListTfWingman;

    private static PlanePlayer mInstance = null;
    public static PlanePlayer Instance
    {
        get
        {
            return mInstance;
        }
        set
        {
            mInstance = value;
        }
    }

    public override void Init()
    {
        transform.position = new Vector3(0f, 12f, 0f);
        aniBase = GetComponent<AniBase>();
        aniBase.Init();

        List<Transform> list = new List<Transform>();
       
        InitBaseCollider(list, type, 0);


        ListWingman = new List<Transform>();
        // Slots missing from the hierarchy are skipped and get no flag, so AddWingman can never
        // fill them.
        foreach (string slotName in new string[] { LeftWingman, RightWingman, TristateWingman })
        {
            Transform slot = transform.Find(WingmanNode + slotName);
            if (slot != null)
            {
                ListWingman.Add(slot);
            }
        }
        dicWingman = new Dictionary<string, int>();
        dicWingmanPos = new Dictionary<string, Vector3>();

        ListTfWingman = new List<Transform>();
        preRemoveListTfWingman = new List<Transform>();

        // Register every wingman slot found under the Wingman node so AddWingman can fill it.
        foreach (Transform item in ListWingman)
        {
            // The key is the slot name, since Find matched the child by that name.
            dicWingman.Add(item.name, 0);
            dicWingmanPos.Add(item.name, item.localPosition);
        }
    }

    public void AddWingman()
    {
        // Breaking right after the write ends the enumeration, so the changed dictionary never
        // reaches another MoveNext. When every slot is already 1, the call does nothing.
        foreach (KeyValuePair<string, int> kv in dicWingman)
        {
            if (kv.Key.Equals(LeftWingman) && kv.Value == 0)
            {
                // Left and right slots spawn the same prefab at the plane's current position.
                Transform t = PlaneSectionManager.Instance.AddProp("40050", "Prefabs/GameScene/Prop/ERWindman01", transform.position);
                AniBase Aim = t.GetComponent<AniBase>();

                dicWingman[kv.Key] = 1;
                ListTfWingman.Add(t);
                break;
            }
            else if (kv.Key.Equals(RightWingman) && kv.Value == 0)
            {
                Transform t = PlaneSectionManager.Instance.AddProp("40050", "Prefabs/GameScene/Prop/ERWindman01", transform.position);
                AniBase Aim = t.GetComponent<AniBase>();
                dicWingman[kv.Key] = 1;
                ListTfWingman.Add(t);
                break;
            }
            else if (kv.Key.Equals(TristateWingman) && kv.Value == 0)
            {
                // The tristate slot is only flagged; no transform is spawned or tracked for it.
                dicWingman[kv.Key] = 1;
                break;
            }
        }
    }

    #region  护盾
    public void DestroyWingman(string id)
    {
        // An unknown id is added with 0 instead of throwing, and AddWingman then ignores it.
        dicWingman[id] = 0;
        // Removal goes through a copy because removing from ListTfWingman while iterating it would
        // throw. Only inactive transforms are removed, whichever slot was freed.
        foreach (Transform tf in ListTfWingman)
        {
            preRemoveListTfWingman.Add(tf);
        }

        foreach (Transform tf in preRemoveListTfWingman)
        {
            if(!tf.gameObject.activeSelf)
            {
                ListTfWingman.Remove(tf);
            }
        }
        preRemoveListTfWingman.Clear();
    }

    public void RecycleWingmans()
    {
        foreach (Transform tf in ListTfWingman)
        {
            if(tf.gameObject.activeSelf)
            {
                GameSpawnManager.Instance.DespawnProp(tf);
            }
        }
        // Slot flags are left as they are, so slots filled before recycling still count as filled.
        ListTfWingman.Clear();
    }

	/// <summary>
	/// Fixed at 0; PlaneSectionManager passes this value on as the role state each frame.
	/// </summary>
	public int GetSkill()
    {
        return 0;
    }


    void Update()
    {
    }

    #endregion

    public void SetTargetPos(Vector3 pos)
    {
    }

    public void Damage(float damage)
    {
    }
}
