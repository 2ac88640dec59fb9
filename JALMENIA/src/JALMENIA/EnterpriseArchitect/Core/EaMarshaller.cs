using System;
using System.Runtime.InteropServices;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public static class EaMarshaller
    {
        /// <summary>
        /// This method is used to explicitly release the underlying interop object that hangs onto the
        /// reference to the root COM object.
        /// 
        /// It's not entirely clear why this works, since the marshaller is supposed to do this for us
        /// and would do this automatically when the GC realeases it, but for some reason this deterministic
        /// behavior causes EA to let go of the object we've asked it to create. Leaving this out causes
        /// EA to hold onto the element object forever, and EA begins acting erradically as a result.
        /// 
        /// This was literally the only way I could find to fix this issue.
        /// </summary>
        /// <param name="target"></param>
        public static void ReleaseObject(object target)
        {
            // Only runtime COM wrappers are released; managed objects and null are ignored.
            if (target != null && target.GetType().FullName == "System.__ComObject")
                Marshal.ReleaseComObject(target);
        }
    }
}
