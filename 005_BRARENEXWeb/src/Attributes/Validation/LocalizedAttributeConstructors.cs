/*
 * Constructor halves of partial validation attributes. Each one hands its pattern, range or remote
 * target to the base attribute, stores Make(page) in T, and keeps the caption keys of its message.
 * The keys are stored exactly as given, and no text is looked up here. The lookup through T
 * happens in the classes' other halves.
 */
using static BRARENEX.Web.Common.Localizer;

namespace BRARENEX.Web.Attributes.Validation
{
    // The constructor halves of the localized validation attributes: each takes the page whose
    // captions it shows and the caption keys of its message.

    public partial class IpAddressAttribute
    {
        public const string IpAddressPattern = @"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$";

        public IpAddressAttribute(string page, string errorCaption) : base(IpAddressPattern)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
        }

        public string ErrorCaption { get; }
    }

    public partial class Ipv6AddressAttribute
    {
        /// <summary>
        /// Either eight full groups of one to four hex digits, or a form with a single "::". For
        /// example, 2001:db8:0:0:0:0:0:1, ::1 and fe80::1 all match.
        /// </summary>
        public const string Ipv6AddressPattern =
            @"^(([0-9a-fA-F]{1,4}:){7}[0-9a-fA-F]{1,4}|(([0-9a-fA-F]{1,4}:){0,6}[0-9a-fA-F]{1,4})?::(([0-9a-fA-F]{1,4}:){0,6}[0-9a-fA-F]{1,4})?)$";

        public Ipv6AddressAttribute(string page, string errorCaption) : base(Ipv6AddressPattern)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
        }

        public string ErrorCaption { get; }
    }

    public partial class LocalizedRegExAttribute
    {
        /// <summary>
        /// The caller's pattern goes to the base unchanged, as it does for BillingScaleAttribute.
        /// </summary>
        public LocalizedRegExAttribute(string pattern, string page, string errorCaption) : base(pattern)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
        }

        public string ErrorCaption { get; }
    }

    public partial class BillingScaleAttribute
    {
        public BillingScaleAttribute(string pattern, string page, string errorCaption) : base(pattern)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
        }

        public string ErrorCaption { get; }
    }

    public partial class LocalizedUrlAttribute
    {
        public const string UrlPattern = @"^(https?|ftp)://[^\s/$.?#][^\s]*$";

        public LocalizedUrlAttribute(string page, string errorCaption) : base(UrlPattern)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
        }

        public string ErrorCaption { get; }
    }

    public partial class LocalizedWebsiteNameAttribute
    {
        /// <summary>
        /// Dot-separated labels of up to 63 letters, digits or inner hyphens, ending in a label of
        /// two or more letters. For example, my-site.co.uk matches, while localhost (no dot) and
        /// -a.com do not.
        /// </summary>
        public const string WebsiteNamePattern = @"^([a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?\.)+[a-zA-Z]{2,}$";

        public LocalizedWebsiteNameAttribute(string page, string errorCaption) : base(WebsiteNamePattern)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
        }

        public string ErrorCaption { get; }
    }

    public partial class LocalizedRemoteAttribute
    {
        /// <summary>
        /// Action and controller go to the base constructor; the page and the key are handled as in
        /// the other attributes.
        /// </summary>
        public LocalizedRemoteAttribute(string action, string controller, string page, string errorCaption)
            : base(action, controller)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
        }

        public string ErrorCaption { get; }
    }

    public partial class LocalizedRangeAttribute
    {
        /// <summary>
        /// The integer bounds go to the base. AndCaption and ClosingCaption are two more caption
        /// keys of the same page, stored beside ErrorCaption.
        /// </summary>
        public LocalizedRangeAttribute(int minimum, int maximum, string page, string errorCaption, string andCaption, string closingCaption)
            : base(minimum, maximum)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
            AndCaption = andCaption;
            ClosingCaption = closingCaption;
        }

        public string ErrorCaption { get; }

        public string AndCaption { get; }

        public string ClosingCaption { get; }
    }

    public partial class LocalizedFloatRangeAttribute
    {
        /// <summary>
        /// Same as LocalizedRangeAttribute, but with double bounds.
        /// </summary>
        public LocalizedFloatRangeAttribute(double minimum, double maximum, string page, string errorCaption, string andCaption, string closingCaption)
            : base(minimum, maximum)
        {
            T = Make(page);
            ErrorCaption = errorCaption;
            AndCaption = andCaption;
            ClosingCaption = closingCaption;
        }

        public string ErrorCaption { get; }

        public string AndCaption { get; }

        public string ClosingCaption { get; }
    }
}
