/*
 * A plain subscription record whose computed properties read its raw fields.
 */
namespace Core.GameSubscription
{
    public class SubscriptionData
    {
        public string product_id;

        public string latest_receipt;

        public string expires_date;

        public long expires_date_ts;

        public string original_transaction_id;

        public string environment;

        public string platform;

        public int auto_renew_status;

        public bool Empty => string.IsNullOrEmpty(product_id);

        /// <summary>
        /// Casts the long timestamp to int, so a value outside int range is truncated rather than
        /// rejected.
        /// </summary>
        public int EndDate => (int)expires_date_ts;

        /// <summary>
        /// Only a status of exactly 1 counts as auto-renewing; 0 or any other value reads as false.
        /// </summary>
        public bool AutoRenewStatus => auto_renew_status == 1;
    }
}
