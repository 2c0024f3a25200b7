/// <summary>
/// Every UI screen or mode the interface can be in, from loading and menus to the shop, in-game and
/// result screens.
/// </summary>
public enum StateUI {
	State_Loading,
	State_ChapterSelect,
	State_StageSelect,
	State_Recipe,
	State_Photo,
	State_Setting,
	State_Upgrade,
	State_Shop,
	State_PauseGame,
	State_Result,
	State_Ingame,		
	State_introGame,
	State_MainMenu,
	State_Achievement,
    State_Confirmation,
    State_Credits,
    State_Promo,
    State_Review,
    State_Reward,
    State_Share,
    State_VIP,
    State_Announcement,

}
