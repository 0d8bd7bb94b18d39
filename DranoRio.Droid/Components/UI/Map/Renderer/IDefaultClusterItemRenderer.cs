/*
 * Declares the ClustersChanged event that a cluster renderer exposes.
 */
using System;

namespace DranoRio.Droid.Components.UI.Map.Renderer
{
    public interface IDefaultClusterItemRenderer
    {
        event EventHandler ClustersChanged;
    }
}
