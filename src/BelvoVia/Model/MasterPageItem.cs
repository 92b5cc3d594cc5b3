/*
 * Holds a title, an icon source and a target Type, with no change notification.
 */
using System;

namespace BelvoVia.Model
{
    public class MasterPageItem
    {
        public string Title { get; set; }

        public string IconSource { get; set; }

        public Type TargetType { get; set; }
    }
}
