/*
 * Sets up console logging and points the SMTP sender at the host and port given as the first two
 * arguments, with no default recipient, no SSL and no login. It then makes one campaign from a
 * fixed message to every later argument, sends every due campaign and prints each delivery's
 * address, delivery time and log codes.
 */
namespace VallaLio.Business.Mailing.Example
{
    using System;
    using System.Linq;

    using VallaLio.Business.Mailing.Service.MailingContext;
    using VallaLio.Seed.Logging;

    /// <summary>
    /// Sends one campaign to the given addresses: dotnet run --project example -- HOST PORT ADDRESS...
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            LoggerFactory.MainLogger = new Logger(Console.Out);

            var sender = new MailingSenderApplicationService();
            sender.Initialize(null, "mailing@example.test", args[0], int.Parse(args[1]), false, null, null);

            var service = new MailingApplicationService();
            var message = new MailMessageDto { Subject = "Hello", Content = "<p>Hello from the mailing library.</p>" };
            var contacts = args.Skip(2).Select(to => new MailContactDto { To = to }).ToList();
            // Planned is now, so the campaign is already due when SendPendingCampaigns runs.
            service.CreateMailCampaign(message, contacts, DateTimeOffset.Now);

            foreach (var campaign in service.SendPendingCampaigns(sender))
            {
                foreach (var delivery in campaign.MailDeliveries)
                {
                    Console.WriteLine($"{delivery.Contact.To}: delivered {delivery.Delivered}, logs {string.Join(", ", delivery.Logs.Select(l => l.LogCode))}");
                }
            }
        }
    }
}
