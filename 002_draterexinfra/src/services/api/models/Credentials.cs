namespace draterex.infra.services.api.models
{
    /// <summary>
    /// Represents Credentials class.
    /// </summary>
    public class Credentials
    {
        /// <summary>
        /// Gets or sets UserName.
        /// </summary>
        public string UserName { get; set; }


        /// <summary>
        /// Gets or sets Password.
        /// </summary>
        public string Password { get; set; }


        /// <summary>
        /// Plain holder for Basic auth; EncodeCredentials joins the two fields with a colon.
        /// </summary>
        public Credentials(string userName, string password)
        {
            this.UserName = userName;
            this.Password = password;
        }
    }
}
