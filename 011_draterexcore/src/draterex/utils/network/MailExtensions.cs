/*
 * Saves a MailMessage as a MIME file, optionally preceded by an X-Unsent header line.
 * System.Net.Mail offers no public way to do this. So the code uses reflection to build the
 * framework's internal MailWriter over the file stream, makes the message write itself through the
 * internal Send method, and then closes the writer.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;

namespace draterex.utils.network
{
    public static class MailExtensions
    {
        public static void Save(this MailMessage message, string filename, bool addUnsentHeader = true)
        {
            // FileMode.Create overwrites any existing file.
            using (FileStream filestream = File.Open(filename, FileMode.Create))
            {
                if (addUnsentHeader)
                {
                    var binaryWriter = new BinaryWriter(filestream);
                    binaryWriter.Write(Encoding.UTF8.GetBytes("X-Unsent: 1" + Environment.NewLine)); // to allow the file to be opened by email client double-click
                }

                var assembly = typeof(SmtpClient).Assembly;
                // If the running framework lacks this internal type or a member looked up below,
                // the lookup returns null and the next call throws.
                var mailWriterType = assembly.GetType("System.Net.Mail.MailWriter");
                var mailWriterConstructor = mailWriterType.GetConstructor(
                    BindingFlags.Instance | BindingFlags.NonPublic, 
                    null, 
                    new[] { typeof(Stream) }, 
                    null);
                var mailWriter = mailWriterConstructor.Invoke(new object[] { filestream });
                var sendMethod = typeof(MailMessage).GetMethod("Send", BindingFlags.Instance | BindingFlags.NonPublic);
                sendMethod.Invoke(
                    message,
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new[] { mailWriter, true, true },
                    null);
                // The writer is closed inside the using block, so it finishes while the stream is
                // still open.
                var closeMethod = mailWriter.GetType().GetMethod("Close", BindingFlags.Instance | BindingFlags.NonPublic);
                closeMethod.Invoke(mailWriter,
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new object[] { },
                    null);
            }
        }
    }
}
