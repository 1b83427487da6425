/*
 * Declares outcomes of starting a view: success in either mode, failure, conflict, or recording.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum StartViewState
    {
	StartDualViewSucces,
	StartCloneViewSucces,
	StartViewFailed,
	ViewNotSupport,
	SourceConflict,
	None,
	TVIsRecording,
	BothRecording
    }
}
