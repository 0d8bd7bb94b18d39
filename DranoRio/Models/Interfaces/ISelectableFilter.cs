/*
 * A filter over a string source whose selected integer positions are added or removed one at a
 * time.
 */
using System.Collections.Generic;

namespace DranoRio.Models.Interfaces {

    public interface ISelectableFilter {
        string[] Source { get; }
        List<int> Filter { get; }
        string Preview { get; }

        void AddFilter(int position);
        void RemoveFilter(int position);

    }
}
