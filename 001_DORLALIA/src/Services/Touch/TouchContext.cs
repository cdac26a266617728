/*
 * A value type holding a touch location and pointer ID. The ID is implemented explicitly, so it
 * can only be read through ITouchID. The one-argument constructor sets the ID to 0.
 */
using Microsoft.Maui.Graphics;

namespace DORLALIA.Services.Touch
{
    public struct TouchContext : ITouchLocation, ITouchID
    {
        private Point _locationInView;

        private int _pointerID;
        int ITouchID.PointerID
        {
            get
            {
                return _pointerID;
            }
        }

        public Point Location
        {
            get
            {
                return _locationInView;
            }
        }

        public TouchContext(Point location)
        {
            _locationInView = location;
            _pointerID = 0;
        }

        public TouchContext(Point location, int pointerId)
        {
            _locationInView = location;
            _pointerID = pointerId;
        }
    }
}
