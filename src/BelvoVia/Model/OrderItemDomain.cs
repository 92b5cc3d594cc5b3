/*
 * Holds one item of a kitchen order as plain data: identifiers, product name and barcode,
 * quantity, notes, lifecycle timestamps, kitchen status, monitor code and optional combo fields.
 */
using BelvoVia.Enums;
using System;

namespace BelvoVia.Model
{
    public class OrderItemDomain
    {
        public Guid Id { get; set; }
        public Guid KitchenReferenceId { get; set; }
        public Guid ProductId { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        public double Quantity { get; set; }
        public string Observation { get; set; }
        /// <summary>
        /// The four timestamps are nullable, so an item can lack any of them.
        /// </summary>
        public DateTime? CreatedDateTime { get; set; }
        public DateTime? UpdatedDateTime { get; set; }
        public DateTime? ReleasedDateTime { get; set; }
        public DateTime? LagDateTime { get; set; }
        /// <summary>
        /// KitchenStatus defaults to OrderType.Open when not assigned.
        /// </summary>
        public OrderType KitchenStatus { get; set; }
        public int MonitorCode { get; set; }
        public bool IsCanceled { get; set; }
        /// <summary>
        /// ComboId is nullable while ComboQuantity is not, so an item without combo data still
        /// reads a combo quantity of zero.
        /// </summary>
        public int? ComboId { get; set; }
        public string ComboName { get; set; }
        public int ComboQuantity { get; set; }
        public TimeSpan AverageOrderTime { get; set; }
        public string ComboObservation { get; set; }
    }
}
