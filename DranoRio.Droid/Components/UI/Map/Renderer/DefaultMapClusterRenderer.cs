/*
 * Extends the maps utility library's DefaultClusterRenderer so other code can react to
 * re-clustering: each OnClustersChanged call runs the library's own handling first, then raises
 * ClustersChanged.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps;
using Com.Google.Maps.Android.Clustering;
using Com.Google.Maps.Android.Clustering.View;

namespace DranoRio.Droid.Components.UI.Map.Renderer
{
    /// <summary>
    /// The library's cluster renderer, telling ClustersChanged after it has drawn new clusters.
    /// </summary>
    public class DefaultMapClusterRenderer : DefaultClusterRenderer, IDefaultClusterItemRenderer
    {
        /// <summary>
        /// Raised with empty args; handlers get only the renderer as sender.
        /// </summary>
        public event EventHandler ClustersChanged;

        public DefaultMapClusterRenderer(Context context, GoogleMap map, ClusterManager clusterManager) : base(context, map, clusterManager)
        {
        }

        public override void OnClustersChanged(ICollection<ICluster> clusters)
        {
            // The base call comes first, so the library has taken the new clusters before any
            // handler runs.
            base.OnClustersChanged(clusters);
            ClustersChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
