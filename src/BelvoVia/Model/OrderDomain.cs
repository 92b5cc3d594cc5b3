/*
 * Plain order record carrying identifiers, codes, customer and origin data, timestamps, delivery
 * details and the order's items. It has no logic and no change notification. The timestamps are
 * nullable, so an unset time reads as null rather than a default date.
 */
using BelvoVia.Enums;
using System;
using System.Collections.Generic;

namespace BelvoVia.Model
{
    public class OrderDomain
    {
        public Guid Id { get; set; }
        public Guid OrderCheckId { get; set; }
        public string PosDescription { get; set; }
        public string CustomerName { get; set; }
        public int Code { get; set; }
        public DateTime? MovementDate { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public DateTime? UpdatedDateTime { get; set; }
        //Quando o pedido foi finalizado.
        public DateTime? ReleasedDateTime { get; set; }
        public OriginType OriginType { get; set; }
        public string Origin { get; set; }
        /// <summary>
        /// Items defaults to null when nothing assigns it. Because it is IEnumerable, it may be a
        /// lazily evaluated sequence that is re-enumerated on each pass.
        /// </summary>
        public IEnumerable<OrderItemDomain> Items { get; set; }
        public bool InProduction { get; set; }
        public string platformCode { get; set; }
        public string TypeOfDelivery { get; set; }
        public bool IsToGo { get; set; }
        public string IfoodShortCode { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? DeliveryDateTime { get; set; }
        public string Observation { get; set; }
        public int OrderCheckCode { get; set; }
        public int OrderCheckTableCode { get; set; }
        public PackageTypes PackageType { get; set; }
        public string PasswordOrder { get; set; }
        public string Title { get; set; }
    }
}
