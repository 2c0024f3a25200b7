/// <summary>
/// Names of the UI sound effects that buttons can play.
/// </summary>
public enum ButtonSoundType{
    ui_btn,
    ui_purchase,
    ui_upgrade, 
    ui_upgrade_max, 
    ui_btn_tap_big, 
    ui_proceed_cooking,
    ui_btn_tap_book
}
