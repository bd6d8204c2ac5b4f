/*
 * Turns raw touch points into translate, scale and rotate calls on an ITouchElement.
 * TouchPointReported keeps a map from device id to that contact's last position and tracks one
 * primary contact. Each move is compared with the stored position. With one contact, moving it
 * drags the element. With several, moving the primary drags the element, and moving any other
 * contact scales and rotates the element around the primary's stored position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;

namespace PoshBoard.Silverlight
{
    public class GestureController
    {
        private ITouchElement element;
        private Dictionary<int, Point> points;
        private int primaryContactId = -1;

        public GestureController(ITouchElement touchedElement)
        {
            this.element = touchedElement;
            this.points = new Dictionary<int, Point>();
            this.primaryContactId = -1;
        }

        public void TouchPointReported(TouchPoint touchPoint)
        {
            switch (touchPoint.Action)
            {
                case TouchAction.Down:
                    // Add throws if the same id reports Down again before its Up.
                    points.Add(touchPoint.TouchDevice.Id, new Point(touchPoint.Position.X, touchPoint.Position.Y));

                    // Only the first contact down becomes primary, so later contacts never take
                    // over while it stays down.
                    if (points.Count == 1) {
                        primaryContactId = touchPoint.TouchDevice.Id;
                    }

                    element.BringToFront();
                    break;
                case TouchAction.Move:
                    int Id = touchPoint.TouchDevice.Id;
                    Point newPosition = new Point(touchPoint.Position.X, touchPoint.Position.Y);
                    // The indexer throws for a Move from an id that was never reported Down.
                    Point oldPosition = points[Id];

                    if (points.Count == 1) {
                        InterpretSingleTouchGesture(oldPosition, newPosition);
                    }
                    else if (points.Count > 1) {
                        InterpretMultiTouchGesture(Id, oldPosition, newPosition);
                    }

                    // The new position is stored only after interpretation, so the helpers compare
                    // the old and new positions and the next move's delta starts from here.
                    points[Id] = newPosition;
                    break;
                case TouchAction.Up:
                    points.Remove(touchPoint.TouchDevice.Id);

                    if (touchPoint.TouchDevice.Id == primaryContactId && points.Count > 0) {
                        // The first key the enumeration yields becomes primary. If no points
                        // remain, the old id stays until the next first Down replaces it.
                        foreach (int remainingId in points.Keys) {
                            primaryContactId = remainingId;
                            break;
                        }
                    }
                    break;
            }
        }

        private void InterpretSingleTouchGesture(Point oldPosition, Point newPosition)
        {
            TranslateElement(oldPosition, newPosition);
        }

        private void InterpretMultiTouchGesture(int Id, Point oldPosition, Point newPosition)
        {
            if (Id == primaryContactId)
            {
                TranslateElement(oldPosition, newPosition);
            }
            else
            {
                ScaleElement(points[primaryContactId], oldPosition, newPosition);
                RotateElement(points[primaryContactId], oldPosition, newPosition);
            }
        }

        private void TranslateElement(Point oldPosition, Point newPosition)
        {
            double deltaX = newPosition.X - oldPosition.X;
            double deltaY = newPosition.Y - oldPosition.Y;

            // Zero-length moves produce no call on the element.
            if (deltaY != 0 || deltaX != 0)
            {
                element.Translate(deltaX, deltaY);
            }
        }

        private void ScaleElement(Point primaryPosition, Point oldPosition, Point newPosition)
        {
            double startDistance = GetDistanceBetweenPoints(primaryPosition, oldPosition);
            double endDistance = GetDistanceBetweenPoints(primaryPosition, newPosition);
            // This is the change relative to the new distance. For example, distances of 100 then
            // 125 give (125 - 100) / 125 = 0.2, and 125 then 100 give -0.25.
            double scaleWeight = ((endDistance - startDistance) / endDistance);
            if (scaleWeight != 0)
            {
                element.Scale(scaleWeight);
            }
        }

        private void RotateElement(Point primaryPosition, Point oldPosition, Point newPosition)
        {
            double rotationDelta = GetAngleDeltaBetweenPoints(primaryPosition, oldPosition, newPosition);
            if (rotationDelta != 0)
            {
                element.Rotate(rotationDelta);
            }
        }

        private double GetAngleDeltaBetweenPoints(Point referencePoint, Point startPoint, Point endPoint)
        {
            // This is the difference of the two bearings from the reference point, in radians and
            // not wrapped, so the result lies between -2π and 2π. For example, a contact moving
            // from (10,0) to (0,10) around the origin gives π/2, which is 90 degrees.
            double radiansDifference = Math.Atan2(endPoint.Y - referencePoint.Y, endPoint.X - referencePoint.X) - Math.Atan2(startPoint.Y - referencePoint.Y, startPoint.X - referencePoint.X);
            return radiansDifference * 180 / Math.PI;
        }

        private double GetDistanceBetweenPoints(Point point1, Point point2)
        {
            // This is the straight-line (Euclidean) distance between the two points.
            return Math.Sqrt(Math.Pow((point1.X - point2.X), 2) + Math.Pow((point1.Y - point2.Y), 2));
        }
    }
}
