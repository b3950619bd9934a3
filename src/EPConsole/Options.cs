/*
 * Holds the console and programming preferences as plain properties, each reading and writing one
 * private field with no checks, events or persistence. The defaults turn auto-verify on and
 * auto-program off. Received data is shown and saved, while sent data is neither shown nor saved.
 * Per-line timestamps are hidden, the operation time is shown, and the background is white.
 */
namespace EPConsole
{
    using System.Drawing;

    public class Options
    {

        /// <summary>
        /// Starts true, unlike the other three auto flags, which all start false. AutoVerify reads
        /// and writes this field.
        /// </summary>
        private bool _atuoverify = true;
        private bool _autoprogram = false;
        private bool _autostartconsole = false;
        private bool _autoclearconsole = false;
        private bool _isdisplayrx = true;
        private bool _issaverx = true;
        private bool _isdisplaytx = false;
        private bool _issavetx = false;
        private bool _isdisplaytime = false;
        private bool _isdisplayoperationtime = true;

        /// <summary>
        /// Received text defaults to black, sent text to blue and timestamps to red. BGColor is
        /// kept apart from these three text colors.
        /// </summary>
        private Color _rxcolor = Color.Black;
        private Color _txcolor = Color.Blue;
        private Color _timecolor = Color.Red;
        private Color _bgcolor = Color.White;

        /// <summary>
        /// Each font field gets its own 9-point regular Courier New instance, so every new Options
        /// object creates three Font objects.
        /// </summary>
        private Font _rxfont = new Font("Courier New", 9, FontStyle.Regular);
        private Font _txfont = new Font("Courier New", 9, FontStyle.Regular);
        private Font _timefont = new Font("Courier New", 9, FontStyle.Regular);

        public bool AutoVerify
        {
            get { return _atuoverify; }
            set { _atuoverify = value; }
        }

        public bool AutoProgram
        {
            get { return _autoprogram; }
            set { _autoprogram = value; }
        }


        public bool AutoStartConsole
        {
            get { return _autostartconsole; }
            set { _autostartconsole = value; }
        }

        public bool AutoClearConsole
        {
            get { return _autoclearconsole; }
            set { _autoclearconsole = value; }
        }

        public bool IsDisplayRx
        {
            get { return _isdisplayrx; }
            set { _isdisplayrx = value; }
        }

        public bool IsSaveRx
        {
            get { return _issaverx; }
            set { _issaverx = value; }
        }

        public bool IsDisplayTx
        {
            get { return _isdisplaytx; }
            set { _isdisplaytx = value; }
        }

        public bool IsSaveTx
        {
            get { return _issavetx; }
            set { _issavetx = value; }
        }

        public bool IsDisplayTime
        {
            get { return _isdisplaytime; }
            set { _isdisplaytime = value; }
        }

        public bool IsDisplayOperationTime
        {
            get { return _isdisplayoperationtime; }
            set { _isdisplayoperationtime = value; }
        }

        public Color RxColor
        {
            get { return _rxcolor; }
            set { _rxcolor = value; }
        }

        public Color TxColor
        {
            get { return _txcolor; }
            set { _txcolor = value; }
        }

        public Color TimeColor
        {
            get { return _timecolor; }
            set { _timecolor = value; }
        }

        public Color BGColor
        {
            get { return _bgcolor; }
            set { _bgcolor = value; }
        }


        /// <summary>
        /// The Font setters accept any reference, null included, and the getters return that same
        /// object, so callers share it rather than get a copy.
        /// </summary>
        public Font RxFont
        {
            get { return _rxfont; }
            set { _rxfont = value; }
        }

        public Font TxFont
        {
            get { return _txfont; }
            set { _txfont = value; }
        }

        public Font TimeFont
        {
            get { return _timefont; }
            set { _timefont = value; }
        }

    }
}
