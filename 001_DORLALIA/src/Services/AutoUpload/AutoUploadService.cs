/*
 * Uploads locally stored report-in items to the server, oldest scan first, when connectivity
 * changes to connected or an UploadNextItemCommand message arrives. StartUpload walks the stored
 * list and calls UploadItem for each item, which sends it through the report-in service and
 * deletes it locally on success. After each success the remaining count goes out in an
 * ItemUploadedNotification. IsUploadingBatch makes a second StartUpload return at once while a
 * batch runs.
 */
using DORLALIA.Helpers.AppMessaging.Messages.AutoUpload;
using DORLALIA.Helpers.ErrorLog;
using static DORLALIA.DeviceDB.LocalTables;
using CommunityToolkit.Mvvm.Messaging;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Services.ReportIn;
using DORLALIA.Helpers.Utility;

namespace DORLALIA.Services.AutoUpload
{
	public class AutoUploadService : BaseService, IAutoUploadService
	{
		/// <summary>
		/// Stays -1 until the first StartUpload counts the stored items.
		/// </summary>
		public int ItemsRemainingToUpload { get; set; } = -1;
		public bool UploadInProgress { get; set; } = false;
		public bool IsUploadingBatch { get; set; } = false;
		public string LastErrorMessage { get; set; } = string.Empty;

		private IReportInService _reportInService;
		private int _uploadItemID = -1;

		/// <summary>
		/// One notification object is reused for every send; only its ItemsRemaining changes.
		/// </summary>
		private ItemUploadedNotification _uploadNotification = new ItemUploadedNotification(0);

		public AutoUploadService() : base()
		{
			App.Messenger.Register<UploadNextItemCommand>(this, HandleUploadNextItemCommand);
			_reportInService = App.Resolve<IReportInService>();
		}

		public async void StartUpload()
		{
			if (IsUploadingBatch)
				return;

			try
			{
				LastErrorMessage = string.Empty;
				// Ordering by ScanTime sends the oldest scans first.
				List<ReportInItem>? items = ReportInItems.GetItemList().OrderBy(x => x.ScanTime).ToList();

				// get a count and notify the UI first so it can update if necessary
				ItemsRemainingToUpload = items?.Count() ?? 0;
				
				if (ItemsRemainingToUpload == 0)
				{
					// we are done here or another thread went through before we could.
					_uploadNotification.ItemsRemaining = 0;
					LastErrorMessage = "";
					App.Messenger.Send(_uploadNotification, this);
					return;
				}

				IsUploadingBatch = true;
				foreach (ReportInItem item in items)
				{
					// Losing the connection ends the batch; unsent items stay stored until a later
					// StartUpload.
					if (_isConnected)
					{
						bool successful = await UploadItem(item);
						// A failed upload leaves the item stored and the count unchanged; for
						// example, 5 items with one failure end with 1 remaining.
						if (successful)
						{
							// update & notify
							ItemsRemainingToUpload--;
							_uploadNotification.ItemsRemaining = ItemsRemainingToUpload;
							App.Messenger.Send(_uploadNotification, this);
						}
					}
					else
					{
						break;
					}
				}
			}
			catch(Exception ex)
			{
				ErrLog.Log(ex);
				LastErrorMessage = ex.Message;
			}

			// if we are here, we are done
			_uploadItemID = -1;
			// This runs whether the loop finished, broke or threw, so the next call can start a
			// new batch.
			IsUploadingBatch = false;
			LastErrorMessage = "";
		}

		public async Task<bool> UploadItem(ReportInItem item)
		{
			bool success = false;

			// An item with the same ID as the last attempt is refused without a network call.
			if (_uploadItemID == item.ID)
				return false;

			try
			{
				_uploadItemID = item.ID;
				UploadInProgress = true;
				success = await _reportInService.UploadReportInItemNoToken(item);
				if(success)
					ReportInItems.Delete(item);
			}
			catch(Exception ex)
			{
				ErrLog.Log(ex);
				LastErrorMessage = ex.Message;
				// On an exception the upload is no longer in progress, and _uploadItemID keeps this
				// item's ID until StartUpload resets it.
				UploadInProgress = false;
				return false;
			}

			UploadInProgress = false;
			return success;
		}

		protected override void Connectivity_ConnectivityChanged(object s, Microsoft.Maui.Networking.ConnectivityChangedEventArgs e)
		{
			base.Connectivity_ConnectivityChanged(s, e);
			if (_isConnected)
				StartUpload();
		}

		private void HandleUploadNextItemCommand(object s, UploadNextItemCommand c)
		{
			CheckForInternetConnection();

			if (_isConnected)
				StartUpload();
		}
	}
}
