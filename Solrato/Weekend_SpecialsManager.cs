/*
 * Sends weekend specials records to the mobile service: each record is an id and a text value,
 * serialized under the JSON names id and textPushed. The manager opens a client from the Keys
 * settings, gets the typed table and registers itself with App during construction.
 */
using System;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;

namespace Solrato
{
    public class Weekend_Specials
    {
        private string _id;
        [JsonProperty(PropertyName = "id")]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        private string _textPushed;
        [JsonProperty(PropertyName = "textPushed")]
        public string TextPushed
        {
            get
            {
                return _textPushed;
            }
            set
            {
                _textPushed = value;
            }
        }
    }

    public class WeekendSpecialsManager
    {
        private IMobileServiceTable<Weekend_Specials> _weekendSpecialsTable;
        private MobileServiceClient _client;

        public WeekendSpecialsManager()
        {
            _client = new MobileServiceClient(Keys.ApplicationURL, Keys.ApplicationKey);
            _weekendSpecialsTable = _client.GetTable<Weekend_Specials>();
			// Registration comes after the client and table are set, so code reaching the manager
			// through App finds both ready.
			App.SetWeekendSpecialsManager(this);
        }

        public MobileServiceClient GetClient
        {
            get { return _client; }
        }

        public async Task SaveWeekendSpecialsAsync(Weekend_Specials specials)
        {
            // Any failure from InsertAsync reaches the caller as an exception when this task is
            // awaited.
            await _weekendSpecialsTable.InsertAsync(specials);
        }
    }
}
