using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace DraleTo.TT.Properties {
    /// <summary>
    /// The settings members that are not plain values.
    /// </summary>
    internal sealed partial class Settings {

        /// <summary>
        /// MaxMinutesBeforeCreatingNewLine, or null when it is 0 and no maximum is set.
        /// </summary>
        public int? MaxMinutesBeforeCreatingNewLineSetting {
            get {
                if (MaxMinutesBeforeCreatingNewLine > 0) return MaxMinutesBeforeCreatingNewLine;
                return null;
            }
        }

        /// <summary>
        /// Carries the user's settings over from an earlier version, once.
        /// </summary>
        public void CheckUpgrade() {
            if (UpgradeRequired) {
                Upgrade();
                UpgradeRequired = false;
                Save();
            }
        }

        /// <summary>
        /// The custom actions, stored in CustomCodeSettings as a JSON array of
        /// {Label, Shortcut, ClassName, Arguments}; an empty setting gives none.
        /// </summary>
        public List<CustomCodeSetting> GetCustomCodeSettings() {
            if (string.IsNullOrWhiteSpace(CustomCodeSettings)) return new List<CustomCodeSetting>();
            return new JavaScriptSerializer().Deserialize<List<CustomCodeSetting>>(CustomCodeSettings);
        }
    }
}
