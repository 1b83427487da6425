/*
 * Abstract base for note view models; keeps the owning MovieNoteViewModel from construction,
 * read-only to subclasses via Parent.
 */
namespace ValroVo.App.ViewModels.MovieNote {
    /// <summary>
    /// 笔记抽象基类
    /// </summary>
    public abstract class NoteViewModelBase : BaseViewModel {
        public NoteViewModelBase(MovieNoteViewModel parent) {
            this.parent = parent;
        }

        private readonly MovieNoteViewModel parent;
        protected MovieNoteViewModel Parent {
            get { return parent; }
        }

        /// <summary>
        /// Does nothing here, so the parent link survives Clear.
        /// </summary>
        public override void Clear() {
        }
    }
}
