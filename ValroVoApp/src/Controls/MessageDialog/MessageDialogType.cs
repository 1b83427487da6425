/*
 * Four dialog layouts; Ok is 0, so an unset field reads as Ok.
 */
namespace ValroVo.App.Controls.MessageDialog
{
    public enum MessageDialogType
    {
        Ok,
        YesNo,
        OneButtonCustomDialog,
        TwoButtonCustomDialog
    }
}
