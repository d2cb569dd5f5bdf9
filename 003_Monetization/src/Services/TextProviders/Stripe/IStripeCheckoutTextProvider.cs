namespace Monetization.Services.TextProviders.Stripe
{
    /// <summary>
    /// Texts for one offer's Stripe checkout screen and its three popups: error, success and
    /// loading.
    /// </summary>
    public interface IStripeCheckoutTextProvider
    {
        /// <summary> Text of the title (big header) </summary>
        string Title { get; }

        /// <summary> Text which is shown between title and input fields. Describes for what a user is paying. Can contain line breaks. </summary>
        string Description {get;}

        /// <summary> Text of the footer after license agreement checkbox.</summary>
        string CheckoutFooter { get;}

        /// <summary>Text for error popup which is shown when pay button was clicked but Stripe JS has not been processed.</summary>
        string ErrorPopupText { get; }

        /// <summary> Text for success popup which is shown when payment process was successful </summary>
        string SuccessPopupText { get; }

        /// <summary> Text for loading popup which is shown when pay button was clicked and payment process started</summary>
        string LoadingPopupText { get; }
    }
}
