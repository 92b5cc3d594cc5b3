/*
 * Holds one printable line of a remote print job: its text, quantity, combo name and quantity,
 * comment, observation and flags for combo, composition, split-on-sale and sub-item lines.
 */
namespace BelvoVia.Model
{
    public class RemotePrinterItemApiModel
    {
        public string Content { get; set; }
        public string ComboName { get; set; }
        /// <summary>
        /// A double here, while OrderItemDomain stores ComboQuantity as an int.
        /// </summary>
        public double ComboQuantity { get; set; }
        public bool IsCombo { get; set; }
        public bool IsComposition { get; set; }
        public bool IsSplitOnSale { get; set; }
        public double Quantity { get; set; }
        public bool IsSubItem { get; set; }
        /// <summary>
        /// Plain text here, not the OrderType enum that OrderModel uses.
        /// </summary>
        public string OrderType { get; set; }
        public string Comment { get; set; }
        public string Observation { get; set; }
    }
}
