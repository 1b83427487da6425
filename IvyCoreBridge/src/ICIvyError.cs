using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// The last error of the native core: an IVY_ERROR_CODES value, its text and its category.
    /// </summary>
    public class ICIvyError
    {
        private int errorCode;
        private String description;
        private IvyErrorCateogry category;

        public ICIvyError(int errorCode, String description, IvyErrorCateogry category)
        {
            this.errorCode = errorCode;
            this.description = description;
            this.category = category;
        }

        public int GetErrorCode()
        {
            return errorCode;
        }

        public String GetDescription()
        {
            return description;
        }

        public IvyErrorCateogry GetErrorCategory()
        {
            return category;
        }
    }
}
