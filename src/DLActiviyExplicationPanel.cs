/*
 * Shows an activity explanation popup. OnCreate binds the button and three text elements by name,
 * so it must run before setparam. setparam looks up the explanation text by index in the activity
 * config and, for some indices, adds progress lines. Those lines read the player's current prop
 * counts and a global cap at call time. Clicking the confirm button hides the box.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DLActiviyExplicationPanel : UIBoxBase {
        private QQKPUIButton SureBtn;
        
        /// <summary>
        /// The two extra text lines stay empty unless setparam gets index 2 or 3.
        /// </summary>
        private UIText ContextTxt;
        private UIText ContextTxtEx1;
        private UIText ContextTxtEx2;


        public DLActiviyExplicationPanel ()
        {

        }

        protected override void OnCreate ()
        { 
            base.OnCreate ();

            SureBtn = this.GetElement<QQKPUIButton> ("SureBtn");
            SureBtn.OnBindEventClick (BtnClick);

            ContextTxt = this.GetElement<UIText> ("ContextTxt");

            ContextTxtEx1 = this.GetElement<UIText> ("ContextTxtEx1");
            ContextTxtEx2 = this.GetElement<UIText> ("ContextTxtEx2");
        }

        protected override void OnShow ()
        { 
            base.OnShow ();
        }

        protected override void OnHide ()
        {
            base.OnHide ();
        }

        private void BtnClick (GameObject go)
        {

            // Hides only when the clicked element is named SureBtn.
            if (go.name.Equals ("SureBtn")) {
                this.Hide ();

            }
        }

        public void setparam (int index)
        {
            // Clears every line first, so progress lines left over from an earlier index don't
            // stay visible when the box is reused.
            ContextTxt.SetText (String.Empty);
            ContextTxtEx1.SetText (String.Empty);
            ContextTxtEx2.SetText (String.Empty);
            ContextTxt.SetText (ConfigDataT<DLActivityData>.dataMap [index].explanation);
            


            // For index 2, only ContextTxtEx1 gets a line. With 5 owned and a cap of 30, it reads
            // 已搜集话费：5/30元. Index 3 also fills ContextTxtEx2, and any other index shows just the
            // explanation.
            if (index == 2) {
                String strtxt = "已搜集话费：" + DataCenter.Instance.PlayerData.DLPropDataInfo [(int)EnumDataDef.DLPropDataName.ownPhoneBill] + "/"+ 
                    SingletonNoMono<DLGameGlobalData>.Instance.maxRMBtoexchange  +"元";
                ContextTxtEx1.SetText (strtxt);



            } else if (index == 3) {
                String strtxt = "已搜集话费：" + DataCenter.Instance.PlayerData.DLPropDataInfo [(int)EnumDataDef.DLPropDataName.ownPhoneBill] + "/"+ 
                    SingletonNoMono<DLGameGlobalData>.Instance.maxRMBtoexchange  +"元";

                String strtotem = "已搜集图腾：" + DataCenter.Instance.PlayerData.DLPropDataInfo [(int)EnumDataDef.DLPropDataName.ownTotem] + "/"+ 
                    SingletonNoMono<DLGameGlobalData>.Instance.maxRMBtoexchange  +"个";
                ContextTxtEx1.SetText (strtxt);
                ContextTxtEx2.SetText (strtotem);
            }
		
        }
}
