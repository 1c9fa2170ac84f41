/*
 * Holds an account's serial, account text and operation result so they can be bound to a view.
 */
namespace ZALDAVAN.Model
{
    using DevExpress.Mvvm;

    public class Account : BindableBase
    {
        /// <summary>
        /// Plain auto-property, so setting serial raises no change notification, unlike the two
        /// properties below.
        /// </summary>
        public string serial { get; set; }

        public string account
        {
            get { return GetProperty(() => account); }
            set { SetProperty(() => account, value); }
        }

        public string operResult
        {
            get { return GetProperty(() => operResult); }
            set { SetProperty(() => operResult, value); }
        }
    }
}
