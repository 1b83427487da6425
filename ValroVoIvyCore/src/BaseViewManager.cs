/*
 * Empty class with only a parameterless constructor and no state.
 */
using ValroVo.IvyCore.Abstract;

namespace ValroVo.IvyCore
{
    public class BaseViewManager
    {
        public BaseViewManager()
        {

        }
    }
}
