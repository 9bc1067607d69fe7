// Stand-in for the invite service (Firebase.Invites): SendInviteAsync prints the invite it would
// send.
using System;
using System.Threading.Tasks;

namespace Firebase.Invites
{
    public class Invite
    {
        public string TitleText { get; set; }
        public string MessageText { get; set; }
        public string CallToActionText { get; set; }
        public Uri DeepLinkUrl { get; set; }
    }

    public static class FirebaseInvites
    {
        public static Task SendInviteAsync(Invite invite)
        {
            Console.WriteLine("invite sent: " + invite.TitleText + " | " + invite.MessageText + " | " + invite.CallToActionText + " | " + invite.DeepLinkUrl);
            // The task is already complete here; the real call finishes only after its invite
            // screen closes.
            return Task.CompletedTask;
        }
    }
}
