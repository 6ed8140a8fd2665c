namespace Belrelio.Drawing.UI
{
    #region Class: PngExportModel

    /// <summary>
    /// Provides a model used to show advanced Png export settings.
    /// </summary>
    public class PngExportModel : ImageExportModel
    {
        #region fields

        /// <summary>
        /// Backing field; changes raise a notification only when the value actually differs.
        /// </summary>
        private bool transparentBackground;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PngExportModel" /> class. 
        /// </summary>
        /// <param name="container">The container.</param>
        public PngExportModel(IContainer container)
            : base(container)
        {
            // The last argument is the fallback text used when no localized string is found.
            this.Title = LocalizationManager.GetString("Models", "PngExportParameters", "Png export parameters");
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets a value indicating whether to generate transparent background, or use generated one
        /// </summary>
        /// <value>
        /// <c>true</c> if to generate transparent background; otherwise, <c>false</c>.
        /// </value>
        public bool TransparentBackground
        {
            get
            {
                return this.transparentBackground;
            }
            set
            {
                // Skipping equal values avoids redundant PropertyChanged events and binding
                // refreshes.
                if (this.transparentBackground != value)
                {
                    this.transparentBackground = value;
                    this.RaisePropertyChanged("TransparentBackground");
                }
            }
        }

        #endregion

        #region type: Link

        /// <summary>
        /// Link type used to identify this model; it adds nothing to the base link.
        /// </summary>
        public class Link : ImageExportModel.Link
        {
            #region constructors

            public Link()
            {
            }

            #endregion
        }

        #endregion
    }

    #endregion
}
