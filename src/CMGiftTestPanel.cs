/*
 * Fills a panel with one clickable row for each key in the DLGiftData config table, copying the
 * key and the gift name into the row's text labels. The "Item" child is a hidden template that is
 * cloned for every row. A click reads the key back from the row and passes it to
 * QQKPUIManager.Instance.GiftClick.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CMGiftTestPanel : UIBoxBase
{
    private GameObject              mObjOrigin;
    private List<GameObject>        mListItem                       = new List<GameObject>();
    protected override void OnCreate()
    {
        mObjOrigin                  = transform.FindChild("Item").gameObject;
        mObjOrigin.SetActive(false);

        Transform                   tfContent                       = transform.FindChild("Content");
        // Keys are copied into a list so they can be indexed, and rows appear in the dictionary's
        // enumeration order.
        List<int>                   listKey                         = new List<int>(ConfigDataT<DLGiftData>.dataMap.Keys);

        for (int i = 0, max = listKey.Count; i < max; ++i)
        {
            // Key 231 gets no row.
            if (231 == listKey[i])
                continue;

            GameObject              objNew                          = Instantiate(mObjOrigin);
            // Rows are named by loop index, not by gift id, and the button lookup below uses this
            // name as a path under Content.
            objNew.name                                             = i.ToString();
            objNew.transform.SetParent(tfContent);
            objNew.transform.localRotation                          = Quaternion.identity;
            objNew.transform.localScale                             = Vector3.one;
            objNew.SetActive(true);

            objNew.transform.FindChild("Id").GetComponent<Text>().text          = listKey[i].ToString();
            objNew.transform.FindChild("Name").GetComponent<Text>().text        = ConfigDataT<DLGiftData>.dataMap[listKey[i]].name;

            QQKPUIButton            button                          = this.GetElement<QQKPUIButton>("Content/" + objNew.name);
            button.OnBindEventClick(OnButtonClick);

            mListItem.Add(objNew);
        }
    }
    protected override void OnButtonClick(GameObject go)
    {
        // Compares the clicked object with each created row; a click on anything else does
        // nothing.
        for (int i = 0, max = mListItem.Count; i < max; ++i)
        {
            if (go == mListItem[i].gameObject)
            {
                // The gift id comes back from the row's label text, so that text must stay a plain
                // integer for int.Parse.
                int giftId          = int.Parse(mListItem[i].transform.FindChild("Id").GetComponent<Text>().text);
                QQKPUIManager.Instance.GiftClick(giftId, null, 0);

                break;
            }
        }
    }
}
