// Stand-in for the Niobium Studios daily rewards asset (namespace NiobiumStudios): only the timer
// text the game reads. The last claim time is kept in PlayerPrefs under LastRewardTimeKey as an
// ISO 8601 string; with none, or a day or more past it, the reward is available. The asset's own
// claim button is not part of the game's code, so nothing here writes that key.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace NiobiumStudios
{
    public class DailyRewardsInterface : MonoBehaviour
    {
        public static DailyRewardsInterface instance;

        public const string LastRewardTimeKey = "NiobiumLastRewardTime";
        public const string RewardAvailableText = "Congratulations! You can get your Today's reward";

        public Text textTimeDue;

        void Awake()
        {
            instance = this;
        }

        public void CheckTimeDifference()
        {
            if (!textTimeDue) return;
            DateTime now = DateTime.Now;
            DateTime last;
            string saved = PlayerPrefs.GetString(LastRewardTimeKey);
            if (string.IsNullOrEmpty(saved)
                || !DateTime.TryParse(saved, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out last)
                || now - last >= TimeSpan.FromDays(1))
            {
                textTimeDue.text = RewardAvailableText;
                return;
            }
            TimeSpan left = last.AddDays(1) - now;
            textTimeDue.text = "Next reward in " + ((int)left.TotalHours).ToString("00") + ":"
                + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
        }
    }
}
