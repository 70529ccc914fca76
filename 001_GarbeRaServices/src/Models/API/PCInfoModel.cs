namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// Details of the local machine sent with the login and usage logs.
    /// </summary>
    public class PCInfoModel
    {
        public string PCName { get; set; }

        public string TimeZone { get; set; }

        public string OSLanguage { get; set; }

        public string OSversion { get; set; }

        public string CPU { get; set; }

        public string Memory { get; set; }

        public string MacAddress { get; set; }
    }
}
