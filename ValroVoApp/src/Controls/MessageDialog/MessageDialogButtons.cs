/*
 * Button values a message dialog can name; Ok is 0, so an unset field reads as Ok.
 */
namespace ValroVo.App.Controls.MessageDialog
{
    public enum MessageDialogButtons
    {
        Ok,
        Yes,
        No,
        Button1,
        Button2
    }
}
