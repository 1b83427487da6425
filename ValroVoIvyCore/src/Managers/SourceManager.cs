/*
 * Holds the bridge's source list object and the last fetched source array, exposes that array as
 * model objects and raises SourceListUpdated after each successful fetch. UpdateSourceList is
 * internal and SourceList never fetches on its own, so code in this assembly must call
 * UpdateSourceList before the property has data.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Models;
using System.Collections.Generic;
using System.Linq;
using IvyCoreBridge;
using ValroVo.IvyCore.Abstract;
using log4net;

namespace ValroVo.IvyCore.Managers
{
    public class SourceManager : ISourceBehavior
    {
        #region Fields (3) 

        private readonly ILog logger = Logger.GetLogger;
        internal ICSourceList sourceListControl;
        /// <summary>
        /// Set only by UpdateSourceList; SourceList reads it without checking whether a fetch has
        /// happened.
        /// </summary>
        internal ICSource[] sourceList;

        #endregion Fields 

        #region Properties (1) 

        public List<SourceInfo> SourceList
        {
            get
            {
                return sourceList.ToManaged().ToList();
            }
        }

        #endregion Properties 

        #region Events (1) 

        public event DeviceEvent SourceListUpdated;

        #endregion Events 

        #region Constructors (1) 

        internal SourceManager(ICSourceList sourceListControl)
        {
            this.sourceListControl = sourceListControl;    
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (1) 

        /// <summary>
        /// The bridge has no call that renames a source, so the name is never changed and this
        /// always returns false.
        /// </summary>
        public bool ModifyDisplayName(SourceNameType displayNameType)
        {
            logger.Debug("ModifyDisplayName not supported!");
            return false;
        }

        // Internal Methods (1) 

        internal void UpdateSourceList()
        {
            IvyProperty[] config = new IvyProperty[1];
            // One property is passed to the bridge, unlike the empty array the schedule list fetch
            // uses.
            config[0] = new IvyProperty(3, false, 1, "");
            if (!sourceListControl.GetList(config, out sourceList))
            {
                string err = ICIvyManager.GetLastErrorMessage().GetDescription();
                logger.Error("Can't get source list " + err);
                // Unlike in the schedule manager, this exception carries only the description,
                // with no bridge error code.
                throw new IvyCoreException("Can't get source list " + err);
            }
            // Raised only after a successful fetch, and skipped when nothing subscribes.
            if (SourceListUpdated != null)
            {
                SourceListUpdated();
            }
        }

        #endregion Methods 
    }
}
