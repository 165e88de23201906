/*
 * Display copy of a TimePeriodMetaData: the constructor copies its display name, two comments and
 * unit into settable properties, and InfoColumnName becomes DbColumnName.
 */
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
    class MetaDataViewModel
    {
        public string DbColumnName { get; set; }
        public string DisplayName { get; set; }
        public string Comment1 { get; set; }
        public string Comment2 { get; set; }
        public string Unit { get; set; }

        public MetaDataViewModel(TimePeriodMetaData tpMeta)
        {
            DbColumnName = tpMeta.InfoColumnName;
            DisplayName = tpMeta.DisplayName;
            Comment1 = tpMeta.Comment1;
            Comment2 = tpMeta.Comment2;
            Unit = tpMeta.Unit;
        }
    }
}
