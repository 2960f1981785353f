using System;

namespace 画像認識テスト
{
    /// <summary>
    /// Shows the EXP gained since the measurement started, per hour, and the time left to 100%.
    /// </summary>
    public class OverlayExpInfo : Overlay
    {
        private bool _Measuring;
        private DateTime _StartTime;
        private double _PrevExp;
        private double _GainExp;

        public OverlayExpInfo(bool overlay) : base(overlay) { }

        /// <summary>
        /// The first value after the form is made or after Stop starts a measurement. A fall of
        /// more than 50 is a level-up, so 99.5 then 0.5 gains 1.0; a smaller fall is a loss.
        /// </summary>
        public void PutExp(double exp)
        {
            OnFormThread(() =>
            {
                if (!_Measuring)
                {
                    _Measuring = true;
                    _StartTime = DateTime.Now;
                    _GainExp = 0;
                }
                else
                {
                    var diff = exp - _PrevExp;
                    _GainExp += diff < -50 ? diff + 100 : diff;
                }
                _PrevExp = exp;

                var hours = (DateTime.Now - _StartTime).TotalHours;
                var perHour = hours > 0 ? _GainExp / hours : 0;
                var left = perHour > 0 ? ((100 - exp) / perHour).ToString("0.00 h") : "-";
                _Label.Text = String.Format("EXP  {0:0.0000} %\nGain {1:0.0000} %\n     {2:0.0000} %/h\nLeft {3}", exp, _GainExp, perHour, left);
            });
        }

        public void Stop()
        {
            OnFormThread(() => _Measuring = false);
        }
    }
}
