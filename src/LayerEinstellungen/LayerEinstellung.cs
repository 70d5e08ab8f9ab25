/*
 * Holds the display and export settings of one drawing layer as eight strings, together with a
 * flag that reports whether the settings are treated as changed. The constructor fills all fields.
 * Every public setter except the one for the screen colour raises that flag. Only code in the same
 * assembly can clear it again.
 */
namespace Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen
{
    public class LayerEinstellung
    {

        private string mInhalt;

        private string mLayerName;

        private string mIsbCadStift;

        private string mIsbCadText;

        private string mIsbCadLayerNr;

        private string mAutoCadFarbe;

        private string mAutoCadText;

        private string mScreenColor;

        /// <summary>
        /// Starts as true and the constructor leaves it alone, so a newly built instance already
        /// reports itself as changed until it is reset.
        /// </summary>
        private bool _hasChanged = true;

        /// <summary>
        /// The parameter order differs from the field order: layNr is the seventh argument yet
        /// fills the layer number field, and sCol comes last, so positional callers must follow
        /// this exact sequence.
        /// </summary>
        public LayerEinstellung(string inhalt, string name, string isbStift,
            string isbText, string acadFarbe, string acadText, string layNr, string sCol)
        {
            this.mInhalt = inhalt;
            this.mLayerName = name;
            this.mIsbCadStift = isbStift;
            this.mIsbCadText = isbText;
            this.mAutoCadFarbe = acadFarbe;
            this.mAutoCadText = acadText;
            this.mIsbCadLayerNr = layNr;
            this.mScreenColor = sCol;
        }

        /// <summary>
        /// Read-only after construction; no member changes this value.
        /// </summary>
        public string Inhalt
        {
            get
            {
                return mInhalt;
            }
        }

        public string Layer
        {
            get
            {
                return mLayerName;
            }
            set
            {
                mLayerName = value;
                // Each of these setters flags the instance as changed, even when the assigned
                // value equals the old one.
                this.HasChanged = true;
            }
        }

        public string IsbCadStift
        {
            get
            {
                return mIsbCadStift;
            }
            set
            {
                mIsbCadStift = value;
                this.HasChanged = true;
            }
        }

        public string IsbCadText
        {
            get
            {
                return mIsbCadText;
            }
            set
            {
                mIsbCadText = value;
                this.HasChanged = true;
            }
        }

        public string AutoCADFarbe
        {
            get
            {
                return mAutoCadFarbe;
            }
            set
            {
                mAutoCadFarbe = value;
                this.HasChanged = true;
            }
        }

        public string AutoCADText
        {
            get
            {
                return mAutoCadText;
            }
            set
            {
                mAutoCadText = value;
                this.HasChanged = true;
            }
        }

        public string IsbCadLayerNr
        {
            get
            {
                return mIsbCadLayerNr;
            }
            set
            {
                mIsbCadLayerNr = value;
                this.HasChanged = true;
            }
        }

        public string ScreenColor
        {
            get
            {
                return mScreenColor;
            }
            set
            {
                // Unlike the other setters, this one leaves HasChanged untouched, so a change of
                // only the screen colour is not reported.
                mScreenColor = value;
            }
        }

        public bool HasChanged
        {
            get
            {
                return _hasChanged;
            }
            // The setter is internal, so only code in this assembly can reset the flag, for
            // example after the settings were saved.
            internal set { _hasChanged = value; }
        }
    }
}
