/*
 * Two enums map storage locations under the user's documents folder. Storage names the directories
 * for walks and brandings. StorageList names text files inside a shared lists folder and supplies
 * the keys for list storage.
 */
using System;
using DranoRio.Enumeration.Attributes;

namespace DranoRio.Enumeration.Enums {

    public enum Storage {
        [Storage(Environment.SpecialFolder.MyDocuments, "walks")]
        WALKS,
        [Storage(Environment.SpecialFolder.MyDocuments, "brandings")]
        BRANDINGS
    }

    public enum StorageList {
        [StorageList(Environment.SpecialFolder.MyDocuments, "lists", "favourites.txt")]
        FAVOURITES,
        [StorageList(Environment.SpecialFolder.MyDocuments, "lists", "history.txt")]
        HISTORY,
    }
}
