// Stands in for Acr.UserDialogs' platform dialogs: the dialog is printed and the answer is one line
// of standard input. The OK text, "y", "yes" or "ok" confirms; anything else, or no input, cancels.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public class ConsoleUserDialogs : IUserDialogs
    {
        public async Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            Console.WriteLine($"[dialog] {config.Title}: {config.Message} [{config.OkText}] / [{config.CancelText}]");
            var answer = await Task.Run(Console.In.ReadLine).WaitAsync(cancelToken ?? CancellationToken.None);
            return Confirms(answer, config.OkText);
        }

        /// <summary>
        /// Whether the line of input confirms a dialog whose OK button reads <paramref name="okText"/>.
        /// </summary>
        public static bool Confirms(string answer, string okText)
        {
            answer = answer?.Trim();
            return !string.IsNullOrEmpty(answer)
                && (string.Equals(answer, okText, StringComparison.OrdinalIgnoreCase)
                    || answer.Equals("y", StringComparison.OrdinalIgnoreCase)
                    || answer.Equals("yes", StringComparison.OrdinalIgnoreCase)
                    || answer.Equals("ok", StringComparison.OrdinalIgnoreCase));
        }
    }
}
