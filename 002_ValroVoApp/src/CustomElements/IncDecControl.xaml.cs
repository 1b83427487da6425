namespace ValroVo.App.CustomElements
{
    /// <summary>
    /// Whether the inc/dec control edits a date or a time; Undefined is the default value.
    /// </summary>
    public enum ControlState
    {
        Undefined,
        DateViewer,
        TimeViewer
    }
}
