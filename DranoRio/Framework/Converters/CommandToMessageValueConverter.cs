/*
 * Turns a message type name into a command that creates a message of that type and publishes it
 * each time it runs.
 */
using DranoRio.Framework.Messages;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Messenger;
using System;
using System.Globalization;
using System.Windows.Input;

namespace DranoRio.Framework.Converters
{
    [Preserve(AllMembers = true)]
    public class CommandToMessageValueConverter : MvxValueConverter<string, ICommand>
    {
        protected override ICommand Convert(string typeName, Type targetType, object parameter, CultureInfo culture)
        {
            return new MvvmCross.Commands.MvxCommand(() =>
            {
                IMvxMessenger messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

                // The named type needs a constructor taking (sender, parameter): this converter is
                // passed as sender and the binding parameter as the second argument. Type.GetType
                // needs an assembly-qualified name for types outside the calling assembly and the
                // core library.
                MvxMessage message = (MvxMessage)Activator.CreateInstance(Type.GetType(typeName), new object[] { this, parameter });

                messenger.Publish(message);
            });
        }
    }
}
