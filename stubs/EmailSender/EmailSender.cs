// Stands in for the direct-delivery mail library (QiHe.CodeLib) behind EmailSender: each message goes
// straight to the mail exchanger of each recipient's domain, found by an MX lookup (DnsClient), over
// SMTP on port 25. appSettings "DnsServer" ("address" or "address:port") names the DNS server to ask;
// without it the system's resolvers are asked.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Threading.Tasks;
using DnsClient;

namespace QiHe.CodeLib.Net
{
    public static class EmailSender
    {
        /// Seconds one SMTP delivery may take.
        public static int DeliveryTimeout = 30;

        /// Delivery goes on only while this is set; clearing it stops before the next exchanger.
        public static bool SendingFlag;

        /// Delivers the message to every recipient (To, CC, Bcc), one SMTP session per domain, each
        /// carrying only that domain's recipients. Returns false with the error text on failure.
        public static bool Send(MailMessage message, ref string error)
        {
            MailAddressCollection[] lists = { message.To, message.CC, message.Bcc };
            List<MailAddress>[] all = lists.Select(l => l.ToList()).ToArray();
            try
            {
                foreach (string domain in all.SelectMany(l => l).Select(a => a.Host.ToLowerInvariant()).Distinct().ToList())
                {
                    for (int i = 0; i < lists.Length; i++)
                    {
                        lists[i].Clear();
                        foreach (MailAddress a in all[i].Where(a => a.Host.ToLowerInvariant() == domain))
                            lists[i].Add(a);
                    }
                    Deliver(domain, message);
                }
                return true;
            }
            catch (Exception exp)
            {
                error = exp.InnerException == null ? exp.Message : exp.Message + " " + exp.InnerException.Message;
                return false;
            }
            finally
            {
                for (int i = 0; i < lists.Length; i++)
                {
                    lists[i].Clear();
                    foreach (MailAddress a in all[i])
                        lists[i].Add(a);
                }
            }
        }

        /// Tries the domain's exchangers in order of preference (the domain itself when it has no MX)
        /// until one accepts the message.
        private static void Deliver(string domain, MailMessage message)
        {
            LookupClient dns = Resolver();
            List<string> hosts = dns.Query(domain, QueryType.MX).Answers.MxRecords()
                .OrderBy(mx => mx.Preference).Select(mx => mx.Exchange.Value.TrimEnd('.')).ToList();
            if (hosts.Count == 0)
                hosts.Add(domain);
            Exception last = null;
            foreach (string host in hosts)
            {
                foreach (IPAddress address in dns.GetHostEntry(host).AddressList)
                {
                    if (!SendingFlag)
                        throw new InvalidOperationException("Sending stopped");
                    try
                    {
                        using (SmtpClient smtp = new SmtpClient(address.ToString(), 25))
                        {
                            smtp.Timeout = DeliveryTimeout * 1000;
                            Task send = Task.Run(() => smtp.Send(message));
                            if (Task.WaitAny(new[] { send }, smtp.Timeout) < 0)
                            {
                                // Mono's SmtpClient ignores Timeout; closing its connection ends the send.
                                (typeof(SmtpClient).GetField("client", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(smtp) as IDisposable)?.Dispose();
                                throw new TimeoutException("No answer from " + host + " within " + DeliveryTimeout + " seconds");
                            }
                            send.GetAwaiter().GetResult();
                        }
                        return;
                    }
                    catch (Exception exp)
                    {
                        last = exp;
                    }
                }
            }
            throw last ?? new InvalidOperationException("No mail exchanger found for " + domain);
        }

        private static LookupClient Resolver()
        {
            string server = ConfigurationManager.AppSettings["DnsServer"];
            if (string.IsNullOrEmpty(server))
                return new LookupClient();
            string[] parts = server.Split(':');
            return new LookupClient(IPAddress.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 53);
        }
    }
}
