/*
 * Tests NavigableClusterSet and NavigableMarkerSet over walks made by NewWalk. The cluster set
 * raises SetItemsAdded and SetItemsRemoved as the bound collection changes, ignores a collection
 * it no longer holds, and fails on a Move. A tap on a cluster item passes the walk to
 * SelectionChangedCommand and keeps one item selected. Disabled walks are refused. SelectSetItem
 * selects by walk.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Gms.Maps;
using DranoRio.Droid.Components.UI.Map.ItemSources;
using DranoRio.Droid.Components.UI.Map.ItemSources.Cluster;
using DranoRio.Droid.Components.UI.Map.SetItems;
using DranoRio.Droid.Components.UI.Map.SetItems.NavigableItems;
using DranoRio.Models.Entities.Locations;
using DranoRio.Models.Entities.Walks;
using DranoRio.Models.Interfaces;
using MvvmCross.Commands;
using MvvmCross.Exceptions;
using Xunit;
using Navigation = DranoRio.Models.Entities.Walks.Locations.Navigation;
using Settings = DranoRio.Models.Entities.Walks.Locations.Settings;

namespace DranoRio.Tests.Screens
{
    /// <summary>
    /// The map search's cluster set (MapSearchView) over walks: its items follow the bound
    /// collection, and a tap selects one walk at a time.
    /// </summary>
    public class MarkerSetTests
    {
        /// <summary>
        /// The latitude is 48.1 plus uid/100, so walk 2 lies at 48.12, as checked below.
        /// </summary>
        private static Walk NewWalk(int uid)
        {
            var coordinate = new Coordinate { Latitude = 48.1 + uid / 100.0, Longitude = 11.5 };
            return new Walk(uid, new Translation("de") { Title = "Walk " + uid }, new Navigation(new Location("", "", "Munich", "", coordinate), new Settings(true, false, false)));
        }

        private static NavigableClusterSet NewSet(params IMapLocation[] disabled)
        {
            return new NavigableClusterSet(Android.App.Application.Context, new GoogleMap(), 2f, disabled);
        }

        [Fact]
        public void Items_follow_the_source_as_it_changes_and_not_a_replaced_one()
        {
            var set = NewSet();
            var added = new List<BaseSetItem[]>();
            var removed = 0;
            set.SetItemsAdded += (s, e) => added.Add(e.Items);
            set.SetItemsRemoved += (s, e) => removed++;
            Walk w1 = NewWalk(1), w2 = NewWalk(2), w3 = NewWalk(3);
            var walks = new ObservableCollection<Walk> { w1, w2 };

            set.ItemsSource = walks;
            // Binding the source raises a single added event holding both items.
            Assert.Equal(2, added[0].Length);
            Assert.Equal(48.12, set.FindSetItem(w2).Position.Latitude, 6);

            walks.Add(w3);
            // Adding a walk raises an added event with just its item, tied to that walk.
            Assert.Same(w3, Assert.Single(added[1]).ContextObject);

            walks.Remove(w1);
            Assert.Null(set.FindSetItem(w1));
            // Removing w1 drops its item and raises exactly one removed event.
            Assert.Equal(1, removed);

            var redrawn = 0;
            set.ClustersChanged += (s, e) => redrawn++;
            // Clear drops every item and raises an added event with an empty array. It also
            // redraws the clusters once, taking the cleared markers off the map.
            walks.Clear();
            Assert.Null(set.FindSetItem(w2));
            Assert.Empty(added[2]);
            // The markers of the cleared walks are taken off the map.
            Assert.Equal(1, redrawn);

            var next = new ObservableCollection<Walk> { w1 };
            // Once the source is replaced, adding w2 to the old collection gives it no item, while
            // w1 from the new source has one.
            set.ItemsSource = next;
            walks.Add(w2);
            Assert.Null(set.FindSetItem(w2));
            Assert.NotNull(set.FindSetItem(w1));

            // A Move on the bound collection throws, with an MvxException as its innermost cause.
            var moved = Assert.ThrowsAny<System.Exception>(() => next.Move(0, 0));
            Assert.IsType<MvxException>(moved.GetBaseException());
        }

        /// <summary>
        /// A plain marker set's item keeps its marker, so removing the item can take it off the map.
        /// </summary>
        [Fact]
        public void A_marker_is_kept_by_its_item_through_a_garbage_collection()
        {
            var walk = NewWalk(1);
            var set = new NavigableMarkerSet(new GoogleMap(), 2f) { ItemsSource = new[] { walk } };

            // Forcing a collection and its finalizers checks that the item alone keeps its marker
            // alive.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            Assert.NotNull(set.FindSetItem(walk).Marker);
        }

        [Fact]
        public void A_tap_selects_one_walk_at_a_time_and_a_disabled_walk_not_at_all()
        {
            Walk w1 = NewWalk(1), w2 = NewWalk(2), w3 = NewWalk(3);
            // The disabled list holds a separate Walk with uid 2. w2 is still refused below, so
            // disabled walks are not matched by reference.
            var set = NewSet(NewWalk(2));
            var chosen = new List<object>();
            set.SelectionChangedCommand = new MvxCommand<object>(chosen.Add);
            set.ItemsSource = new ObservableCollection<Walk> { w1, w2, w3 };
            var item1 = (BaseNavigableSetItem)set.FindSetItem(w1);
            var item2 = (BaseNavigableSetItem)set.FindSetItem(w2);
            var item3 = (BaseNavigableSetItem)set.FindSetItem(w3);

            // Taps on enabled walks return true and pass each walk to the command. The tap on the
            // disabled walk returns false and passes nothing.
            Assert.True(set.OnClusterItemClick(item1));
            Assert.True(set.OnClusterItemClick(item3));
            Assert.False(set.OnClusterItemClick(item2));

            Assert.Equal(new object[] { w1, w3 }, chosen);
            // After two taps only the last item is selected, and the first is deselected.
            Assert.Same(item3, set.SelectedItem);
            Assert.False(item1.IsSelected);
            Assert.True(item3.IsSelected);
            Assert.False(item2.IsSelected);

            Assert.True(set.SelectSetItem(w1));
            // A walk with no item in the set returns false and leaves the selection on item1.
            Assert.False(set.SelectSetItem(NewWalk(9)));
            Assert.Same(item1, set.SelectedItem);
            Assert.False(item3.IsSelected);
        }
    }
}
