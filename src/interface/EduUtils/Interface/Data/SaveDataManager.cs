/*
 * A lazily created, static holder of three volume settings, each starting at 1; getInstance
 * returns the same object on every call.
 */
namespace EduUtils.Interface.Data {
    public class SaveDataManager {
        static SaveDataManager instance;

        public static SaveDataManager getInstance() {
            if (instance == null)
                instance = new SaveDataManager();
            return instance;
        }

        public float backgroundVolume = 1f;
        public float sfxVolume = 1f;
        public float voiceVolume = 1f;
    }
}
