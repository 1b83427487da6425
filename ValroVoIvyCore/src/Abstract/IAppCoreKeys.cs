using ValroVo.IvyCore.Helpers;

namespace ValroVo.IvyCore.Abstract
{
    /// <summary>
    /// Handler кнопок пульта
    /// </summary>
    public interface IAppCoreKeys
    {
        #region Methods (2) 

        // Public Methods (2) 

        /// <summary>
        /// Отправить ключ
        /// </summary>
        /// <param name="key"></param>
        void SendKey(RemoconKey key);

        /// <summary>
        /// Нажать кнопку
        /// </summary>
        /// <param name="key"></param>
        void PressKey(RemoconKey key);

        #endregion Methods 
    }
}
