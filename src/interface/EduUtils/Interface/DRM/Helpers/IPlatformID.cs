/*
 * Returns a platform ID string together with the CodeAuthType that classifies it.
 */
using EduUtils.Interface.DRM.Helpers;

namespace EduUtils.Interface.DRM.Helpers {
    public enum CodeAuthType { 
        NONE,
		HW_ID,
        G_ID,
        A_ID
    }

    public interface IPlatformID {
        string getID();

        CodeAuthType getAuthType();
    }
}
