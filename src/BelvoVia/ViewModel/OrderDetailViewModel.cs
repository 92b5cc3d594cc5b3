namespace BelvoVia.ViewModel
{
    /// <summary>
    /// The order detail page's initial binding context, replaced by the order in SetData.
    /// </summary>
    public class OrderDetailViewModel
    {
    }
}
