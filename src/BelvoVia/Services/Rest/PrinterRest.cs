/*
 * Implements IPrinterService on top of NetworkManager. It fetches the available remote printers
 * from the configured endpoint and copies printer models property by property. It also turns an
 * order plus a chosen printer into a RemotePrinterApiModel and posts that to the remote print
 * endpoint. The result of the post is passed to the caller only as the status string "Success" or
 * "Failure". The class holds no state of its own.
 */
using BelvoVia.Helper;
using BelvoVia.Model;
using BelvoVia.Services.NetworkHandler;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BelvoVia.Services.Rest
{
	public class PrinterRest : IPrinterService
	{
		#region Get

		/// <summary>
		/// Yields null when the request throws or the server answers with anything but HTTP 200, so
		/// check the result before enumerating it.
		/// </summary>
		public async Task<IEnumerable<PrinterModel>> GetRemotePrintersAvailableAsync()
		{
			return await NetworkManager.GetRemotePrintersAsync(Utility.GetRemotePrinterAvailable);
		}

		#endregion

		#region Copy

		/// <summary>
		/// Copies nine properties into a new object; a null printer throws inside the try, and the
		/// method returns null instead of throwing.
		/// </summary>
		public PrinterModel GetModelFromObject(PrinterModel printer)
		{
			try
			{
				return new PrinterModel
				{
					Id = printer.Id,
					Name = printer.Name,
					Port = printer.Port,
					IpAddress = printer.IpAddress,
					MonitorCode = printer.MonitorCode,
					PrinterModelIsPanel = printer.PrinterModelIsPanel,
					PrinterModelName = printer.PrinterModelName,
					PrinterTypeName = printer.PrinterTypeName,
					WindowsPrinterName = printer.WindowsPrinterName
				};
			}
			catch { return null; }
		}

		#endregion

		#region Post

		/// <summary>
		/// No try guards this method, so a null orderModel, OrderDetailList or currentPrinter
		/// throws to the caller before any request is sent.
		/// </summary>
		public void PostToRemotePrinter(OrderModel orderModel, PrinterModel currentPrinter, Action<string> responseCallback)
		{

			var listItens = new List<RemotePrinterItemApiModel>();

			foreach (OrderDetailModel item in orderModel.OrderDetailList)
			{
				// Each order detail becomes one item, in the same order; OrderType is sent as the
				// text of its ToString().
				listItens.Add(new RemotePrinterItemApiModel
				{
					Content = item.Content,
					ComboName = item.ComboName,
					ComboQuantity = item.ComboQuantity,
					Quantity = item.Quantity,
					IsCombo = item.IsCombo,
					IsSubItem = item.IsSubItem,
					OrderType = item.OrderType.ToString(),
					Comment = item.Comment
				});
			}

			// Copies the same nine properties as GetModelFromObject, so the payload carries its
			// own PrinterModel instance.
			var printerInfo = new PrinterModel
			{
				Id = currentPrinter.Id,
				IpAddress = currentPrinter.IpAddress,
				MonitorCode = currentPrinter.MonitorCode,
				Name = currentPrinter.Name,
				Port = currentPrinter.Port,
				PrinterModelIsPanel = currentPrinter.PrinterModelIsPanel,
				PrinterModelName = currentPrinter.PrinterModelName,
				PrinterTypeName = currentPrinter.PrinterTypeName,
				WindowsPrinterName = currentPrinter.WindowsPrinterName
			};

			// A new Guid is made on every call, so sending the same order twice gives two
			// different Ids. CustomerName falls back to PosDescription when it is null or empty,
			// e.g. an empty CustomerName with PosDescription "POS 2" sends "POS 2".
			var printerApiModel = new RemotePrinterApiModel
			{
				Id = Guid.NewGuid(),
				Title = orderModel.Title,
				OrderCode = orderModel.OrderCode,
				CustomerName = string.IsNullOrEmpty(orderModel.CustomerName) ? orderModel.PosDescription : orderModel.CustomerName,
				OriginType = orderModel.OriginType,
				Origin = orderModel.Origin,
				OrderTime = orderModel.OrderTime,
				IsToGo = orderModel.IsToGo,
				PlatformCode = orderModel.PlataformCode,
				TypeOfDelivery = orderModel.TypeOfDelivery,
				Printer = printerInfo,
				OrderCheckTableCode = orderModel.OrderCheckTableCode,
				PackageType = orderModel.PackageType,
				CreatedBy = orderModel.CreatedBy,
				DeliveryDateTime = orderModel.DeliveryDateTime,
				IfoodShortCode = orderModel.IfoodShortCode,
				Observation = orderModel.Observation,
				OrderCheckCode = orderModel.OrderCheckCode,
				PasswordOrder = orderModel.PasswordOrder,
				Items = listItens
			};

			// This method may return before the response arrives; responseCallback later receives
			// only the status, and the message and payload are dropped.
			NetworkManager.PostRequestSendRemotePrinterAsync(Utility.PutInfoRemotePrinter, printerApiModel, (status, message, response) =>
			{
				PostToRemotePrinterResponse(status, responseCallback);
			});
		}

		void PostToRemotePrinterResponse(string status, Action<string> responseCallback)
		{
			// A null callback means the caller is not told the outcome at all.
			if (responseCallback != null)
			{
				responseCallback(status);
			}
		}

		#endregion
	}
}
