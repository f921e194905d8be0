/*
 * Runs two timed cycles, one call per frame. The shader cycle eases a _QOffset vector into the
 * registered materials. The sky cycle eases a colour into the sky light and the fog. Init reads a
 * config group: each '|' slot holds '*' separated ids, one id is picked at random per slot, and
 * each picked record is expanded into ordered steps. ScritpLogic only works after Init has set
 * flagStart, and bits of its state argument can fade the sky to gray or pause both cycles.
 * ResetData restores defaults, and Release stops updates until the next Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkyShaderScript
{
    /// <summary>
    /// When curShaderTime, advanced by deltaTime, passes MaxShaderTime, the next ShaderDeform step
    /// is loaded; ShaderId indexes the step list.
    /// </summary>
    private float curShaderTime;
    private float MaxShaderTime;
    private int ShaderType;
    private int ShaderId;
    private Vector4 ShaderV4;
    private float ShaderV4Speed;
    private Vector4 curShaderV4;

    /// <summary>
    /// Sky counterpart of the shader timer, indexing SkyDeformList.
    /// </summary>
    private float curSkyTime;
    private float MaxSkyTime;
    private int SkyType;
    private int SkyId;
    private Color SkyV4;
    private float SkyV4Speed;
    private Color curSkyV4;

    private bool flagStart;
    private List<Material> materialList;

    private List<ShaderDeform> ShaderDeformList = new List<ShaderDeform>();
    private List<SkyDeform> SkyDeformList = new List<SkyDeform>();

    private Light SkyLight;
    private bool UseSkyLogic = true;
    private bool UseShaderLogic = true;
    private bool UseSkyLightLogic = true;

    /// <summary>
    /// Colour restored to the light, the fog and curSkyV4 by ResetData.
    /// </summary>
    private Color ResetColor = new Color(0.494f, 0.945f, 1f, 1f);

    /// <summary>
    /// Max times and ids start at -1 so the first ScritpLogic call loads step 0 at once: 0 &gt; -1,
    /// and -1 + 1 gives 0. curShaderV4 and curSkyV4 are not reset, so easing continues from the
    /// previous colours.
    /// </summary>
    public void Init(int selectID = 1)
    {
        flagStart = false;
        curShaderTime = 0f;
        MaxShaderTime = -1;
        ShaderId = -1;
        curSkyTime = 0f;
        MaxSkyTime = -1;
        SkyId = -1;
        ShaderDeformList.Clear();
        SkyDeformList.Clear();

        InitShaderData(selectID);
        InitSkyData(selectID);
        flagStart = true;
    }

    /// <summary>
    /// AddMaterial and RemoveMaterial work on the list passed here, so it must be set first.
    /// </summary>
    public void InitMaterial(List<Material> _materialList)
    {
        materialList = _materialList;
    }

    public void InitSkyLight(Light _light)
    {
        SkyLight = _light;
    }

    public void AddMaterial(Material material)
    {
        materialList.Add(material);
    }

    public void RemoveMaterial(Material material)
    {
        materialList.Remove(material);
    }

    private void InitShaderData(int selectID = 1)
    {
        var DataEditor = CfgCollectorManager.Instance;
        ShaderDeformGroup materialGroup = DataEditor.pShaderDeformGroupEditor[selectID];
        // For example, ScriptData "3*5|7" gives two slots: the first picks 3 or 5 by the random
        // index, and the second is always 7.
        string[] material_list = materialGroup.ScriptData.Split('|');
        List<int> AllMaterialId = new List<int>();
        foreach (string materialData in material_list)
        {
            string[] curmaterialData = materialData.Split('*');
            int id = RandomHelper.GetRandom(curmaterialData.Length);
            AllMaterialId.Add(int.Parse(curmaterialData[id]));
        }

        foreach (int materialId in AllMaterialId)
        {
            ShaderDeformData _materialData = DataEditor.pShaderDeformDataEditor[materialId];
            // Each picked record's ScriptData is split again on '|' into steps. Order is kept, so
            // the cycle plays them in sequence.
            string[] str_perMaterialData = _materialData.ScriptData.Split('|');
            foreach (string perMaterialData in str_perMaterialData)
            {
                ShaderDeformList.Add(new ShaderDeform(perMaterialData));
            }
        }
    }

    private void InitSkyData(int selectID = 1)
    {
        var DataEditor = CfgCollectorManager.Instance;
        SkyDeformGroup skyGroup = DataEditor.pSkyDeformGroupEditor[selectID];
        // Uses the same slot-and-choice format as the shader data, read from the sky tables.
        string[] slotList = skyGroup.ScriptData.Split('|');
        List<int> allSkyId = new List<int>();
        foreach (string materialData in slotList)
        {
            string[] choices = materialData.Split('*');
            int id = RandomHelper.GetRandom(choices.Length);
            allSkyId.Add(int.Parse(choices[id]));
        }

        foreach (int materialId in allSkyId)
        {
            SkyDeformData _skyData = DataEditor.pSkyDeformDataEditor[materialId];
            string[] str_perSkyData = _skyData.ScriptData.Split('|');
            foreach (string perSkyData in str_perSkyData)
            {
                SkyDeformList.Add(new SkyDeform(perSkyData));
            }
        }
    }

    //重置数据
    public void ResetData()
    {
        // Zeroes _QOffset on every registered material and resets the colours. Timers, step ids
        // and curShaderV4 are left as they are.
        if (materialList != null)
        {
            foreach (Material material in materialList)
            {
                material.SetVector("_QOffset", Vector4.zero);
            }
        }

        curSkyV4 = ResetColor;
        if (UseSkyLightLogic && SkyLight != null)
        {
            SkyLight.color = ResetColor;
        }
        RenderSettings.fogColor = ResetColor;
    }

    public void ScritpLogic(int state)
    {
        if (!flagStart)
            return;

        // Bit 10 (state 1024) eases the light and fog 2% per call toward gray, before the pause
        // check below.
        if (((state >> 10) & 1) == 1)
        {
            curSkyV4 = Color.Lerp(curSkyV4, Color.gray, 0.02f);
            if (UseSkyLightLogic && SkyLight != null)
            {
                SkyLight.color = curSkyV4;
            }
            RenderSettings.fogColor = curSkyV4;
        }

        // Bit 8 (state 256) skips both cycles, so their timers freeze. For state 1280, both bits
        // are set: the sky fades to gray with no cycling.
        if (((state >> 8) & 1) == 1)
            return;

        //材质特效部分
        if (UseShaderLogic)
        {
            // A frame that loads a step neither adds time nor applies easing. The index wraps at
            // Count, and an empty step list throws here.
            if (curShaderTime > MaxShaderTime)
            {
                curShaderTime = 0;
                ShaderId++;
                if (ShaderId >= ShaderDeformList.Count)
                {
                    ShaderId = 0;
                }

                ShaderDeform Sd = ShaderDeformList[ShaderId];
                ShaderType = Sd.Type;
                MaxShaderTime = Sd.Time;
                ShaderV4 = Sd.V4;
                ShaderV4Speed = Sd.V4Speed;
            }
            else
            {
                curShaderTime += Time.deltaTime;
                // Only type 0 steps change the materials; other types just wait out their time.
                if (ShaderType == 0)
                {
                    // Easing is per call, not time-scaled. With speed 0.5, each call moves 10% of
                    // the remaining distance.
                    curShaderV4 = Vector4.Lerp(curShaderV4, ShaderV4, ShaderV4Speed * 0.2f);

                    if (materialList != null)
                    {
                        foreach (Material material in materialList)
                        {
                            material.SetVector("_QOffset", curShaderV4);
                        }
                    }
                }
            }
        }

        //天空换色部分
        if (UseSkyLogic)
        {
            // Same advance-and-wrap rule as the shader cycle, applied to SkyDeformList.
            if (curSkyTime > MaxSkyTime)
            {
                curSkyTime = 0;
                SkyId++;
                if (SkyId >= SkyDeformList.Count)
                {
                    SkyId = 0;
                }

                SkyDeform Sd = SkyDeformList[SkyId];
                SkyType = Sd.Type;
                MaxSkyTime = Sd.Time;
                SkyV4 = Sd.C4;
                SkyV4Speed = Sd.V4Speed;

            }
            else
            {
                curSkyTime += Time.deltaTime;

                if (SkyType == 0)
                {
                    // Sky easing uses the same per-call factor as the shader, and the light is
                    // updated only while sky-light logic is on and a light is set.
                    curSkyV4 = Color.Lerp(curSkyV4, SkyV4, SkyV4Speed * 0.2f);
                    if (UseSkyLightLogic && SkyLight != null)
                    {
                        SkyLight.color = curSkyV4;
                    }
                    RenderSettings.fogColor = curSkyV4;
                }
            }
        }
    }

    /// <summary>
    /// Clearing flagStart makes ScritpLogic return at once until Init runs again.
    /// </summary>
    public void Release()
    {
        flagStart = false;
    }
}
