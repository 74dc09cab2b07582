// Stand-in for DevExpress.Data (DevExpress WinForms 16.1): the enums and event types the grid and pivot stand-ins share.
namespace DevExpress.Data
{
    /// <summary>Bound: the value is the data field; otherwise the view asks CustomUnboundColumnData (pivot: the field's values read as this type).</summary>
    public enum UnboundColumnType { Bound, Decimal, Object }

    public enum SummaryItemType { None, Sum }

    public class SelectionChangedEventArgs : System.EventArgs { }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
