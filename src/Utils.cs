using System.IO;

namespace DatasetReadWriteApplication.Utils
{
    public static class FileAttributesExtensions
    {
        /// <summary>
        /// True when the flag is set in the attributes.
        /// </summary>
        public static bool IsAttributeSet(this FileAttributes attributes, FileAttributes flag)
        {
            return (attributes & flag) == flag;
        }
    }
}
