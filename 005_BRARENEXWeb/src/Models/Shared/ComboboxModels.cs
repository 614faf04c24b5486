namespace BRARENEX.Web.Models.Shared
{
    /// <summary>An option of a combo box: the text shown and the value posted.</summary>
    public class ComboboxDataOption
    {
        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
    }

    /// <summary>An option of a combo box filled by an ajax call.</summary>
    public class AyncComboboxDataOptionModel
    {
        public AyncComboboxDataOptionModel()
        {
        }

        public AyncComboboxDataOptionModel(string id, string name)
        {
            Id = id;
            Value = id;
            Name = name;
            Text = name;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public object Value { get; set; }
        public string Selected { get; set; }

        // The same value and text under the trigger page's names
        public string OptionValue { get { return Value as string; } set { Value = value; } }
        public string OptionText { get { return Text; } set { Text = value; } }
        // ... and under the report pages' names
        public string value { get { return Value as string; } set { Value = value; } }
        public string option { get { return Text; } set { Text = value; } }
        public string DataOptionId { get { return Id; } set { Id = value; } }
        public string DataOptionName { get { return Name; } set { Name = value; } }
        public string DataOptionDescription { get { return Text; } set { Text = value; } }
        public string name { get { return Name; } set { Name = value; } }
        // ... and under the Active Directory pages' names
        public string id { get { return Id; } set { Id = value; Value = value; } }
        public string text { get { return Text; } set { Text = value; Name = value; } }
        public bool selected { get { return Selected == "true"; } set { Selected = value ? "true" : "false"; } }
        /// <summary>A value the option carries for the page's next choice.</summary>
        public object ParentParameter { get; set; }
    }
}
