/*
 * Source exception with no extra members. Each constructor passes its code and message straight to
 * IvyCoreException, which sets the category.
 */
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.IvyCore.Helpers.Exceptions
{
    public class SourceException : IvyCoreException
    {
        public SourceException(IvyCoreBridge.IVY_ERROR_CODES ivyCoreCode) : base(ivyCoreCode) { }

        public SourceException(string message):base(message)
        {
            
        }

        public SourceException(IvyCoreBridge.IVY_ERROR_CODES ivyCoreCode, string message)
            : base(ivyCoreCode,message)
        {

        }
    }
}
