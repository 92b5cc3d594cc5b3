/*
 * Carries one print job as data: order header fields, the target PrinterModel and the lines to
 * print as RemotePrinterItemApiModel entries. Its members largely match OrderModel's, though the
 * platform code is named PlatformCode here.
 */
using System;
using System.Collections.Generic;

namespace BelvoVia.Model
{
    public class RemotePrinterApiModel
    {
        public Guid Id { get; set; }
        public string CreatedBy { get; set; }
        public string Title { get; set; }
        public int OrderCode { get; set; }
        public string CustomerName { get; set; }
        public string OriginType { get; set; }
        public string Origin { get; set; }
        public string OrderTime { get; set; }
        /// <summary>
        /// Null unless assigned; it names the printer that should receive this job.
        /// </summary>
        public PrinterModel Printer { get; set; }
        /// <summary>
        /// Declared as an IEnumerable and left null unless assigned, so readers must check it
        /// before iterating.
        /// </summary>
        public IEnumerable<RemotePrinterItemApiModel> Items { get; set; }
        public string IfoodShortCode { get; set; }
        public DateTime? DeliveryDateTime { get; set; }
        public string PlatformCode { get; set; }
        public string TypeOfDelivery { get; set; }
        public bool IsToGo { get; set; }
        public string Observation { get; set; }
        public int OrderCheckCode { get; set; }
        public int OrderCheckTableCode { get; set; }
        /// <summary>
        /// Defaults to Delivery when not assigned.
        /// </summary>
        public PackageTypes PackageType { get; set; }
        public string PasswordOrder { get; set; }
    }
}
