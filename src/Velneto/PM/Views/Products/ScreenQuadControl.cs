/*
 * Declares a contract to show a quadrant from five strings and hide it.
 */
using System;

namespace Velneto.PM.Views.Products
{
    interface IScreenQuadControl
    {
        bool ShowQuadrant(String TextDatabaseKey, string button, string animation, string mText, string mTextDetail);
        void HideQuadrant();
    }
}
