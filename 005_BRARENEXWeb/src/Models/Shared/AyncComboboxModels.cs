using System.Collections.Generic;

namespace BRARENEX.Web.Models.Shared
{
    /// <summary>A column of a combo box lookup: its name, the value it filters on, its sort order.</summary>
    public class KeyModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public bool IsDescending { get; set; }
    }

    /// <summary>What a combo box lookup asks: columns, filters, sort, search text and the rows wanted.</summary>
    public class AyncComboboxOptionModel
    {
        public KeyModel[] EntityColumns { get; set; }
        public string[] ColumnsToReturn { get; set; }
        public List<KeyModel> Filters { get; set; } = new List<KeyModel>();
        public KeyModel SortColumn { get; set; }
        public string searchstring { get; set; }
        public int LimitStart { get; set; }
        public int LimitEnd { get; set; }
    }

    /// <summary>A combo box lookup's answer: its rows (name and key) and their count.</summary>
    public class AyncComboboxSumModel
    {
        public List<AyncComboboxRowModel> ComboboxData { get; set; } = new List<AyncComboboxRowModel>();
        public int Total { get; set; }
    }

    public class AyncComboboxRowModel
    {
        public string Name { get; set; }
        public string KeyColumn { get; set; }
    }
}
