using System;
using System.Globalization;
using Xamarin.Forms;

namespace Solrato
{	
	public partial class ScanPage : ContentPage
	{
		/// <summary>
		/// Markdown date of the last scanned item, after any year adjustment.
		/// </summary>
		private DateTime itemDate;
        public ScanPage()
		{
            InitializeComponent();

            btnManualEntry.Clicked += (sender, e) => Navigation.PushAsync(new ManualEntryPage());
		}

		/// <summary>
		/// Steps: check the network, scan, accept only 13-character codes, look the item up, log
		/// the scan, then price it from its markdown date.
		/// </summary>
		private async void OnScanBarcode(object sender, EventArgs e)
		{
		    INetworkAvailability network = DependencyService.Get<INetworkAvailability>();
            try
            {
                if (network.IsCellularNetworkAvailable == true || network.IsNetworkAvailable == true)
                { 
                    // The spinner is stopped after the inner try/catch, so failures caught there
                    // still stop it.
                    spinner.IsRunning = true;
                    try
				    {
					    IScanBarcode scanner = DependencyService.Get<IScanBarcode>();
					    IAzureDataStore azureStorage = DependencyService.Get<IAzureDataStore>();
				
					    IDeviceInformation DeviceInfo = DependencyService.Get<IDeviceInformation>();



					    string strbarcodeText = await scanner.ScanBarcode();
						// An empty result means no barcode came back. Nothing is logged or shown.
						if (strbarcodeText != "")
						{
							// Codes of any other length are logged as not found and reported as a
							// label from elsewhere.
							if (strbarcodeText.Length == 13)
							{
								//get the item from the mobile services
								var resultfromCloud = await azureStorage.GetItem(strbarcodeText);
							
								//if found
								if (resultfromCloud.Barcode != null)
								{
									//log resultes
									await azureStorage.SaveBarcode(strbarcodeText, true, DeviceInfo.Make, DeviceInfo.Model, DeviceInfo.OSVersion, DeviceInfo.AppVersionName);
									//ints to make code a bit cleaner
									var failed = 0;
                                
								    // Any failure parsing the date or pricing ends in the
								    // manual-entry alert instead of a price.
								    try
								    {   // parse the amd date from the cloud, written month first whatever the phone's locale
								        itemDate = DateTime.Parse(resultfromCloud.Amd_Date, CultureInfo.InvariantCulture);

                                        // not all destination sets are per item signed with a year, which throws off discount calculations
								        if (resultfromCloud.AMDDateIsYearless)
								        {
								            // have to do a loop, since there's a possibility that it's been two years
								            while (itemDate < DateTime.Today.AddMonths(-6))
								            {
								                // Yearless dates move forward a year at a time until
								                // they are no more than six months before today. A
								                // date 20 months back goes to 8 months back, then 4
								                // months ahead, which the loop below takes back to 8
								                // months back.
								                itemDate = itemDate.AddYears(1);
								            }
								            // a date later in the year than today is from last year
								            while (itemDate > DateTime.Today)
								            {
								                itemDate = itemDate.AddYears(-1);
								            }
								        }

								        //once we convert to a date time, convert to string
								        var amdDate = itemDate.ToString();


                                        // utilizes Util.GetAMDPrice()
                                        var amdPrice = resultfromCloud.Price;
                                        // The date and price are both passed as strings.
                                        var newPrice = Utils.GetAMDPrice(amdDate, amdPrice.ToString());

                                        // Discounts under 10% are reported as a new arrival, with
                                        // no price shown.
                                        if (newPrice.AppliedDiscount < 10)
                                        {
                                            var title = "New Arrival";
                                            var message =
                                                "This item has not been marked down, but it's still at an awesome price!";
                                            await DisplayAlert(title, message, "Ok");
                                        }
                                        else
                                        {
                                            var title = "Woo-hoo! you get " + newPrice.AppliedDiscount + "% off!";
                                            var message = "Item: " + resultfromCloud.Description + "\n";
                                            message += "Today's Price: " + newPrice.NewPrice.ToString("C");
                                            await DisplayAlert(title, message, "Ok");
                                        }
                                    }
                                    catch
								    {//increment fail count
                                        failed = 1;
								    }
                                
								    //post error if fail count greater than 0
								    if (failed==1)
								    {
                                        await DisplayAlert("Something went wrong", "It appears we are unable to read this barcode, you can still find out the price for this item by entering it manually.", "Ok");
								    }
								}
								else
								{
									//log resultes
									await azureStorage.SaveBarcode(strbarcodeText, false, DeviceInfo.Make, DeviceInfo.Model, DeviceInfo.OSVersion, DeviceInfo.AppVersionName);
									await DisplayAlert("Non Discounted Item", "This item is not part of the Best Bargain discount program.", "Ok");
								}
							}
							else
							{
								//log resultes
								await azureStorage.SaveBarcode(strbarcodeText, false, DeviceInfo.Make, DeviceInfo.Model, DeviceInfo.OSVersion, DeviceInfo.AppVersionName);
								await DisplayAlert("Strange  Barcode", "It looks like this barcode is not from our stores, please verify that this is a Thrift Corner label and try again.", "Ok");
							}
						}
						
					}
					catch (Exception ex)
					{
					    // Covers failures in scanning, the cloud lookup and logging. The exception
					    // message is shown to the shopper.
					    await DisplayAlert("Something went wrong", ex.Message + "\n It appears we are unable to read this barcode, you can still find out the price for this item by entering it manually.", "Ok");
					}
                    spinner.IsRunning = false;
                }
                else
                {
                    await DisplayAlert(
                        "Network Unavailable",
                        "Please enter the discount manually to see your additional savings",
                        "Ok");
                    // Offline, the shopper is sent straight to manual entry once the alert is
                    // dismissed.
                    await Navigation.PushAsync(new ManualEntryPage());
                }
            }
            catch
            {

            }
		}
	}
}
