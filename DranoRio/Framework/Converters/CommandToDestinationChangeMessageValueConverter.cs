/*
 * Binds a station to a command that, each time it runs, publishes a
 * WalkDestinationChangeRequestMessage for that station through the messenger.
 */
using DranoRio.Enumeration.Types;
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
    public class CommandToDestinationChangeMessageValueConverter : MvxValueConverter<Models.Entities.Stations.Station, ICommand>
    {
        protected override ICommand Convert(Models.Entities.Stations.Station destination, Type targetType, object parameter, CultureInfo culture)
        {
            return new MvvmCross.Commands.MvxCommand(() =>
            {
                // The converter parameter is read as a WalkFragmentViews field name when the
                // command runs. TryParse's result is ignored, so an unknown name publishes the
                // message with a null ChangeView.
                WalkFragmentViews.TryParse(parameter.ToString(), out WalkFragmentViews changeView);
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new WalkDestinationChangeRequestMessage(this, destination, changeView));
            });
        }
    }
}
