/*
 * A popup that only shows its content (a message, a notice) until it is closed.
 */
public class UISimplePopupWindow : UIPopupWindow
{
}
