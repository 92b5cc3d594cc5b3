/*
 * Describes a printer as data: identity, names, type and model, network address, port and monitor
 * code; every value-type member is nullable, so any of them can be absent.
 */
using System;

namespace BelvoVia.Model
{
    public class PrinterModel
    {
        public Guid? Id{ get;set;}
        public string Name { get; set; }
        public string WindowsPrinterName { get; set; }
        public int? Port { get; set; }
        public string PrinterTypeName { get; set; }
        public string PrinterModelName { get; set; }
        public bool? PrinterModelIsPanel { get; set; }
        public string IpAddress { get; set; }
        public int? MonitorCode { get; set; }
    }
}
