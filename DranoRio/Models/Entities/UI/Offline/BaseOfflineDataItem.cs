/*
 * Tracks the offline download state of a translation for binding. The base holds observable flags,
 * progress and size, plus a cancel command that cancels the token source set by the download code.
 * OfflineDataItem adds a stored flag and download and remove commands that pass the item to
 * caller-supplied callbacks. OfflineManagerItem adds the walk's uid.
 */
using DranoRio.Models.Entities.Walks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading;

namespace DranoRio.Models.Entities.UI.Offline
{
    /// <summary>
    /// Download state for one translation; CancellationTokenSource must be set by the download code
    /// before cancelling has any effect.
    /// </summary>
    public class BaseOfflineDataItem : MvxNotifyPropertyChanged
    {
        private bool _isUpdateAvailable;
        private bool _isDownloading;
        private float _downloadProgress;
        private long _size;

        public CancellationTokenSource CancellationTokenSource { get; set; }

        public bool IsDownloading
        {
            get => _isDownloading;
            set
            {
                // Progress resets to 0 on every set of the flag, at start or finish, before the
                // flag's notification, so a view never shows leftover progress.
                Downloadprogress = 0f;
                SetProperty(ref _isDownloading, value);
            }
        }

        public bool IsUpdateAvailable
        {
            get => _isUpdateAvailable;
            set => SetProperty(ref _isUpdateAvailable, value);
        }

        public float Downloadprogress
        {
            get => _downloadProgress;
            set => SetProperty(ref _downloadProgress, value);
        }

        public long Size
        {
            get => _size;
            set => SetProperty(ref _size, value);
        }

        public Translation Translation { get; private set; }

        public IMvxCommand CancelCommand { get; }
        /// <summary>
        /// Settable because only OfflineDataItem assigns it; in the other types it stays null
        /// unless set from outside.
        /// </summary>
        public IMvxCommand RemoveCommand { get; set; }

        public BaseOfflineDataItem(Translation translation, bool isUpdateAvailable)
        {
            Translation = translation;
            IsUpdateAvailable = isUpdateAvailable;
            CancelCommand = new MvxCommand(() => CancelDownload());
        }

        public void CancelDownload()
        {
            // Does nothing when no download is running, when no token source is set, or when
            // cancellation was already requested.
            if (IsDownloading)
            {
                if (!CancellationTokenSource?.IsCancellationRequested ?? false)
                {
                    CancellationTokenSource?.Cancel();
                }
            }
        }
    }

    public class OfflineDataItem : BaseOfflineDataItem
    {
        private bool _isStored;

        public bool IsStored { get => _isStored; set => SetProperty(ref _isStored, value); }

        public IMvxCommand DownloadCommand { get; }
        public OfflineDataItem(Translation translation, bool isStored, bool isUpdateAvailable, Action<OfflineDataItem> downloadCommand, Action<OfflineDataItem> removeCommand) : base(translation, isUpdateAvailable)
        {
            IsStored = isStored;
            // The callbacks run only when the commands execute, and each receives this item.
            DownloadCommand = new MvxCommand(() => downloadCommand(this));
            RemoveCommand = new MvxCommand(() => removeCommand(this));
        }
    }

    public class OfflineManagerItem : BaseOfflineDataItem
    {
        public int WalkUid { get; private set; }

        public OfflineManagerItem(int walkUid, Translation translation, bool isUpdateAvailable) : base(translation, isUpdateAvailable)
        {
            WalkUid = walkUid;
        }
    }
}
