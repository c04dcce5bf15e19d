/*
 * Checks that after each of three clicks, the arrow's rotated up axis matches the unit direction
 * from the arrow to the clicked point, within 1e-4.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests {
    public class ArrowLookerTests {
        [Fact]
        public void The_arrow_points_at_each_clicked_point() {
            Session s = Play.Start("ArrowLooker");
            Transform arrow = s.Find("Arrow").transform;
            foreach (Vector3 point in new[] { new Vector3(4, 1, 0), new Vector3(-6, -3, 0), new Vector3(-1, -4.5f, 0) }) {
                s.ClickAt(point.x, point.y);
                // The tip is the arrow's local up axis, so the rotation must turn Vector3.up onto
                // the click direction.
                Vector3 tip = arrow.rotation * Vector3.up, wanted = (point - arrow.position).normalized;
                Assert.True(Vector3.Distance(tip, wanted) < 1e-4f, "arrow at z " + arrow.eulerAngles.z + " for " + point);
            }
        }
    }
}
