namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// The words that the analysis services (compile, complement, cross table, deviation) put
    /// together into a command line, each spelt as it stands in the command.
    /// </summary>
    public static class ConstantsCommand
    {
        public const string ON = "ON";
        public const string FIELDS = "FIELDS";
        public const string ALLFIELDS = "ALLFIELDS";
        public const string IF = "IF";
        public const string TO = "TO";
        public const string OPEN = "OPEN";
        public const string SCREEN = "SCREEN";
        public const string SECONDARY = "SECONDARY";
        public const string RECORDS = "RECORDS";
        public const string SUBTOTAL = "SUBTOTAL";
        public const string OTHER = "OTHER";
        public const string COUNT = "COUNT";
        /// <summary>
        /// The underscore is part of the word written into the command. The two-word constants
        /// below use a space instead.
        /// </summary>
        public const string OUTPUT_ALLRECORDS = "OUTPUT_ALLRECORDS";

        public const string COMPILE = "COMPILE";

        /// <summary>
        /// These values already end in ON, so they go into the command as they are. Appending ON
        /// after them would write it twice.
        /// </summary>
        public const string COMPLEMENT_ON = "COMPLEMENT ON";

        public const string CROSSTAB_ON = "CROSSTAB ON";
        public const string CROSSTAB_TEXT_ON = "CROSSTAB TEXT ON";
        public const string COLUMNS = "COLUMNS";

        public const string DEVIATION_ON = "DEVIATION ON";
        public const string EXCLUDE = "EXCLUDE";
        /// <summary>
        /// The name says outlier, but the value is plain INCLUDE, and only that word reaches the
        /// command.
        /// </summary>
        public const string INCLUDE_OUTLIER = "INCLUDE";
        public const string SMIRNOV_GRUBBS = "SMIRNOV_GRUBBS";
        public const string IQR = "IQR";
        public const string OUTLIERS = "OUTLIERS";
        public const string LOGARITHM = "LOGARITHM";
    }
}
