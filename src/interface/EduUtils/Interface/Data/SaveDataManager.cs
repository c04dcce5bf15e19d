using UnityEngine;
using EduUtils.Data;

namespace EduUtils.Interface.Data {
    public class SaveDataManager : ISettings {
        static SaveDataManager instance;

        public static SaveDataManager getInstance() {
            if (instance == null)
                instance = new SaveDataManager();
            return instance;
        }

        public event SettingsTypeDelegate SettingsChanged;

        public float backgroundVolume { get; set; } = 1f;
        public float sfxVolume { get; set; } = 1f;
        public float voiceVolume { get; set; } = 1f;
        public float MovieVolume { get; set; } = 1f;
        public bool OwnsFullVersion { get; set; }
        public bool playedIntro { get; set; }
        public bool GGSAutoLogin { get; set; }
        public bool isFullScreen { get; set; }
        public Resolution resolution { get; set; }
        public int QualityLevel { get; set; }
        public string QualityLevelName { get; }
        public bool OfflineVideoStorage { get; set; }
        public bool promptForUpdate { get; set; }
        public bool UsedKeyToActivate { get; set; }

        public Resolution getActualCurrentResolution() {
            return resolution;
        }
    }
}
