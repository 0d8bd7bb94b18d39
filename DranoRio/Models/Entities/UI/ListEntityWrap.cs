/*
 * Pairs an entity with an optional command that passes that entity to the given action; with no
 * action, PrimaryCommand is null and HasPrimaryCommand is false.
 */
using MvvmCross.Commands;
using System;
using System.Windows.Input;

namespace DranoRio.Models.Entities.UI
{
    public class ListEntityWrap<T>
    {
        public T Entity { get; }
        public ICommand PrimaryCommand { get; }
        public bool HasPrimaryCommand => PrimaryCommand != null;
        public ListEntityWrap(T entity, Action<T> realPrimaryCommand = null)
        {
            Entity = entity;
            if (realPrimaryCommand != null)
                PrimaryCommand = new MvxCommand(() => realPrimaryCommand(entity));
        }
    }
}
