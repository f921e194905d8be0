/*
 * Enums for activity screens: which tab is open and each reward button's state.
 */
using UnityEngine;

public enum ActivityGameTab
{
    AOnlineDayTab,
    ASecondTab,
    ACubeZhuanPanTab,
    AExchangeTab,
    AOnlineTimeTab,
    None,
}

public enum BtnState
{
    BtnGoFinish,
    BtnCanGet,
    BtnHadGet,
    BtnGameIn,
    BtnGameCanGet,
    BtnGameHadGet
}
