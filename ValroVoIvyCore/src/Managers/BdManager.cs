/*
 * Wraps a BD control object to fetch the BD video id, logging start and end; when the control
 * reports failure, it reads the last error from the Ivy manager and throws an IvyCoreException
 * carrying that error's code and a message.
 */
using IvyCoreBridge;
using log4net;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Exceptions;

namespace ValroVo.IvyCore.Managers
{
    public class BdManager
    {
        #region Private Fields

        private ICBDControl bdControl;
        private readonly ILog logger = Logger.GetLogger;

        #endregion Private Fields

        #region Public Constructors

        public BdManager(ICBDControl bdControl)
        {
            this.bdControl = bdControl;
        }

        #endregion Public Constructors

        #region Public Methods

        public string GetBDVideoID()
        {
            logger.Debug("Start GetBDVideoID");
            string bdId;
            if (!bdControl.GetBDVideoID(out bdId))
            {
                string description = ICIvyManager.GetLastErrorMessage().GetDescription();
                // The description is appended straight after the fixed text, with no separator.
                string cause = "Can't get BD video id" + description;
                logger.Error(cause);
                // The last error is read a second time here, this time for its code.
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), cause);
            }
            logger.Debug("End GetBDVideoID");
            return bdId;
        }

        #endregion Public Methods
    }
}
