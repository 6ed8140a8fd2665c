using System.Threading.Tasks;

namespace Belrelio.SaaS
{
    /// <summary>
    /// Activates a coupon for the signed-in user; the service decides what it gives.
    /// </summary>
    public class CouponModel : AccountFormModel
    {
        public CouponModel(IContainer container)
            : base(container)
        {
        }

        public override string Title
        {
            get { return LS.GetString("Account", "ActivateCoupon", "Activate coupon"); }
        }

        public string Coupon { get; set; }

        public override async Task<bool> Apply()
        {
            return await UserModel.ActivateCoupon(Coupon);
        }
    }
}
