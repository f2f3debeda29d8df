namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    using System;

    /// <summary>
    /// </summary>
    public class TraceClass
    {
        #region Fields

        /// <summary>
        /// </summary>
        public MarkerClass[] Marker;

        /// <summary>
        /// </summary>
        private string _type;

        /// <summary>
        /// </summary>
        private double[] _x;

        /// <summary>
        /// </summary>
        private double[] _y;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceClass"/> class. 
        /// </summary>
        /// <param name="numberofMarkers">
        /// The number of markers.
        /// </param>
        public TraceClass(int numberofMarkers)
        {
            // A trace starts as type Normal with one MarkerClass per marker, each given this
            // trace.
            this._type = "Normal";
            this.Marker = new MarkerClass[numberofMarkers];
            for (int i = 0; i < numberofMarkers; i++)
            {
                this.Marker[i] = new MarkerClass(this);
            }

            // A change to any marker recomputes every marker's power and raises this trace's
            // Changed.
            foreach (MarkerClass m in this.Marker)
            {
                m.Changed += this.Event_MarkerChanged;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// </summary>
        public event EventHandler XNeedsUpdate;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Length.
        /// </summary>
        public int Length
        {
            get
            {
                // Length follows Y and is 0 until Y is set; assignments to Length are ignored.
                if (this._y == null)
                {
                    return 0;
                }

                return this._y.Length;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets Type.
        /// </summary>
        public string Type
        {
            get
            {
                return this._type;
            }

            set
            {
                this._type = value;
            }
        }

        /// <summary>
        /// Gets or sets X.
        /// </summary>
        public double[] X
        {
            get
            {
                return this._x;
            }

            set
            {
                // A null assignment is ignored and the previous X stays.
                if (value != null)
                {
                    this._x = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets Y.
        /// </summary>
        public double[] Y
        {
            get
            {
                return this._y;
            }

            set
            {
                if (value != null)
                {
                    this._y = value;
                    // When X is missing or its length differs from the new Y, XNeedsUpdate lets
                    // the owner supply a matching X before markers are recomputed from whatever X
                    // holds once the handlers return.
                    if (this._x == null || this._y.Length != this._x.Length)
                    {
                        if (this.XNeedsUpdate != null)
                        {
                            this.XNeedsUpdate(this, EventArgs.Empty); // Referesh X array
                        }
                    }

                    this.UpdateMarkers();
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The clear.
        /// </summary>
        public void Clear()
        {
            // Values are zeroed in place, keeping array lengths; X and Y must both have been set,
            // as Array.Clear throws ArgumentNullException on null.
            Array.Clear(this._x, 0, this._x.Length);
            Array.Clear(this._y, 0, this._y.Length);
            this._type = "Normal";

            foreach (MarkerClass m in this.Marker)
            {
                m.Clear();
            }

            foreach (MarkerClass m in this.Marker)
            {
                m.Changed += this.Event_MarkerChanged;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The event_ marker changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Event_MarkerChanged(object sender, EventArgs e)
        {
            this.UpdateMarkers();
        }

        /// <summary>
        /// The interpolate.
        /// </summary>
        /// <param name="x0">
        /// The x 0.
        /// </param>
        /// <param name="y0">
        /// The y 0.
        /// </param>
        /// <param name="x1">
        /// The x 1.
        /// </param>
        /// <param name="y1">
        /// The y 1.
        /// </param>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <returns>
        /// </returns>
        private double interpolate(double x0, double y0, double x1, double y1, double x)
        {
            // A marker exactly on a sample returns that sample without dividing.
            if (x == x0)
            {
                return y0;
            }

            if (x == x1)
            {
                return y1;
            }

            // Two-point linear interpolation. Example: (1, 10) and (3, 20) at x = 2 give
            // 10·(−1)/(−2) + 20·1/2 = 5 + 10 = 15.
            double result = (y0 * (x - x1) / (x0 - x1)) + (y1 * (x - x0) / (x1 - x0));
            return result;
        }

        /// <summary>
        /// </summary>
        private void UpdateMarkers()
        {
            // Marker powers need a non-empty X and a Y; Changed is raised even when they are
            // skipped.
            if (this._x != null && this._y != null && this._x.Length != 0)
            {
                double minF = this._x[0];
                double maxF = this._x[this._x.Length - 1];
                foreach (MarkerClass m in this.Marker)
                {
                    if (m.Frequency < minF || m.Frequency > maxF)
                    {
                        m.Frequency = this._x[this._x.Length / 2]; // Frequency = center freq if desired frequency value is out of range
                    }

                    // Estimate power at marker frequency using rounded indexes
                    double sub = (m.Frequency - minF) / (maxF - minF) * (this._x.Length - 1);

                    // sub maps the frequency onto a fractional index, assuming evenly spaced X.
                    // Example: X from 100 to 200 in 11 points puts 135 at sub 3.5, between indexes
                    // 3 and 4. Y is read at the same indexes, so it must be at least as long as X.
                    if (sub >= 0 && (int)Math.Ceiling(sub) <= this._x.Length - 1)
                    {
                        m.Power = this.interpolate(
                            this._x[(int)Math.Floor(sub)], this._y[(int)Math.Floor(sub)], this._x[(int)Math.Ceiling(sub)], this._y[(int)Math.Ceiling(sub)], m.Frequency);
                    }
                }
            }

            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
