/*
 * Stores and reads the serialized session string for the base user service in Android shared
 * preferences. Both methods use the "GrapholiteDiagrams" preferences file and its "UserInfo" key.
 */
using System;
using System.Text;
using Android.Content;
using Android.Views;
using Belrelio.SaaS;
using Belrelio.Web.Service.Registration;
using Belrelio.Core;
using Belrelio.Diagrams.UI;

namespace Belrelio.Diagrams.UI.WebService
{
    public class UserServiceService : UserServiceServiceBase
    {
        public UserServiceService(IContainer container) : base(container)
        {
        }

		protected override String LoadCurrentSessionInternal()
		{
            using (var shared = BelrelioApplication.App.GetSharedPreferences("GrapholiteDiagrams", FileCreationMode.Private))
            {
                // When nothing has been saved yet, this returns an empty string. The base class
                // decodes that to a zero-length buffer and falls back to the guest session.
                return shared.GetString("UserInfo", "");
            }
		}

		protected override void SaveCurrentSessionInternal(String session)
		{
			using (var shared = Android.App.Application.Context.GetSharedPreferences("GrapholiteDiagrams", FileCreationMode.Private))
			{
				using (var editor = shared.Edit())
				{
					editor.PutString("UserInfo", session);
					// Commit writes synchronously, so the session is on disk before the base class
					// continues.
					editor.Commit();
				}
			}
		}
    }
}
