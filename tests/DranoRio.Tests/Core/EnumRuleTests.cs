/*
 * Checks enumeration metadata without the app fixture. For each Language member it checks the
 * locale attribute and the numeric value. For the WalkFragmentViews instances it checks parsing by
 * field name and the equality operators.
 */
using System;
using System.Linq;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Enums;
using DranoRio.Enumeration.Extensions;
using DranoRio.Enumeration.Types;
using DranoRio.ViewModels.WalkView.Fragments;
using Xunit;

namespace DranoRio.Tests.Core
{
    public class EnumRuleTests
    {
        [Theory]
        [InlineData(Language.AB, "ab", 0)]
        [InlineData(Language.SQ, "sq", 3)]
        [InlineData(Language.DE, "de", 19)]
        public void Language_keeps_its_locale_and_position(Language language, string locale, int value)
        {
            Assert.Equal(locale, language.GetAttribute<LocaleAttribute>().Value);
            // Pins the numeric value, so inserting or reordering members ahead of these makes the
            // test fail.
            Assert.Equal(value, (int)language);
        }

        [Fact]
        public void Every_language_has_its_own_locale_named_like_the_member()
        {
            var languages = (Language[])Enum.GetValues(typeof(Language));
            var locales = languages.Select(l => l.GetAttribute<LocaleAttribute>().Value).ToList();

            // Compares in the order Enum.GetValues returns, so, for example, DE must carry the
            // locale "de".
            Assert.Equal(languages.Select(l => l.ToString().ToLowerInvariant()), locales);
            // A duplicate locale would make the two counts differ.
            Assert.Equal(locales.Count, locales.Distinct().Count());
        }

        [Fact]
        public void Walk_view_is_parsed_from_its_field_name()
        {
            Assert.True(WalkFragmentViews.TryParse("NAVIGATE_TARGET_STATION", out var view));

            // Same asserts that the parsed value is the very static instance, not an equal copy.
            Assert.Same(WalkFragmentViews.NAVIGATE_TARGET_STATION, view);
            Assert.Equal(typeof(NavigateViewModel), view.Type);
        }

        [Fact]
        public void Walk_views_compare_by_code_and_null_only_equals_null()
        {
            WalkFragmentViews none = null;

            Assert.True(WalkFragmentViews.SCAN_QRCODE == WalkFragmentViews.SCAN_QRCODE);
            Assert.True(WalkFragmentViews.EXIT != WalkFragmentViews.EMPTY);
            Assert.True(none == null);
            // A null on one side of == or != compares equal only to another null, never to an
            // instance; Equals(null) on an instance is false as well.
            Assert.True(none != WalkFragmentViews.EMPTY);
            Assert.False(WalkFragmentViews.EMPTY == none);
            Assert.False(WalkFragmentViews.EMPTY.Equals(null));
        }
    }
}
