/*
 * One side-menu entry: its title, icon source and page type.
 */
using System;

namespace BELVOVIA
{
    public class MasterPageItem
    {
        public string Title { get; set; }
        public string IconSource { get; set; }
        public Type TargetType { get; set; }
    }
}
