/*
 * Integer lists stored per StorageList key, such as favourites and history. Add and Update take an
 * optional size limit, and every change returns a boolean.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;

namespace DranoRio.Services.Interfaces {

    public interface IListStorageService {
        Task<List<int>> Read(StorageList key);
        Task<bool> Contains(StorageList key, int item);
        Task<bool> Toggle(StorageList key, int item);
        Task<bool> Add(StorageList key, int item, int? limit = null);
        Task<bool> Update(StorageList key, int item, int? limit = null);
        Task<bool> Remove(StorageList key, int item);
    }
}
