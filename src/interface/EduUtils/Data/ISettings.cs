/*
 * Declares the kinds of setting and the settings contract. SettingsType lists the settings that
 * can be named, from resolution and the volume layers to edition, key-activation, update-prompt
 * and version entries. SettingsTypeDelegate carries one such value, and ISettings exposes the
 * matching properties together with a SettingsChanged event of that delegate type.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface.Data;

public delegate void SettingsTypeDelegate(SettingsType type);

public enum SettingsType {

    RESOLUTION,
    BACKGROUND_VOLUME,
    SFX_VOLUME,
    VOICE_VOLUME,
    MOVIE_VOLUME,
    QUALITY,
    PLAYED_INTRO,


    OFFLINE_VIDEO,

    GGS_ASK_STATE,
    GGS_AUTO_LOGIN,

    // trace upgrade from free to another edition
    OWNS_FULL_VERSION,

    // the key was used to activate
    USED_KEY,
    PROMPT_FOR_UPDATE,

    VERSION
}

namespace EduUtils.Data {

    public interface ISettings {
        /// <summary>
        /// Handlers receive a SettingsType naming a setting rather than its new value, which they
        /// read back from the properties.
        /// </summary>
        event SettingsTypeDelegate SettingsChanged;
        
        float backgroundVolume {
            get;
            set;
        }

        float sfxVolume {
            get;
            set;
        }

        float voiceVolume {
            get;
            set;
        }

        bool OwnsFullVersion {
            get;
            set;
        }


        bool playedIntro {
            get;
            set;
        }

        bool GGSAutoLogin {
            get;
            set;
        }

        bool isFullScreen {
            get;
            set;
        }

        Resolution resolution {
            get;
            set;
        }

        int QualityLevel {
            get;
            set;
        }

        /// <summary>
        /// Read-only, unlike QualityLevel, which can also be set.
        /// </summary>
        string QualityLevelName {
            get;
        }

        bool OfflineVideoStorage {
            get;
            set;
        }

        bool promptForUpdate {
            get;
            set;
        }

        bool UsedKeyToActivate {
            get;
            set;
        }

        float MovieVolume {
            get;
            set;
        }

        Resolution getActualCurrentResolution();
    }
}
