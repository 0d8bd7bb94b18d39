/*
 * Builds an Android directions result whose constructor turns the route points into polyline
 * options once, and the proximity check reuses those points as its path.
 */
using Android.Gms.Maps.Model;
using Com.Google.Maps.Android;
using DranoRio.Utils.Extensions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using PolylineOptions = Android.Gms.Maps.Model.PolylineOptions;

namespace FenbeFen.Plugin.Directions.Droid
{
	public class DirectionsResponse : BaseDirectionsResponse
	{
		private PolylineOptions _pOptions;

		public DirectionsResponse(Request.MapLocation[] route, double distance, double estimatedTime)
			: base(route, distance, estimatedTime)
		{
			_pOptions = new PolylineOptions();
			// Route is set by the base constructor, so it is filled before this runs; points keep
			// their route order.
			System.Array.ForEach(Route, x => { _pOptions.Add(new LatLng(x.Lat, x.Lng)); });
		}

		/// <summary>
		/// Keeps the Android map object out of JSON output.
		/// </summary>
		[JsonIgnore]
		public PolylineOptions PolylineOptions => _pOptions;

		public override string LocalizedTimeHUnit => "Std".Localize("", "Time");
		public override string LocalizedTimeMinUnit => "Min".Localize("", "Time");
		public override bool IsLocationCloseToRoute(Request.MapLocation location, int accuracy = 200)
		{
			// Geodesic test; accuracy is the tolerance in meters.
			return PolyUtil.IsLocationOnPath(new LatLng(location.Lat, location.Lng), PolylineOptions.Points, true, accuracy);
		}
	}
}
