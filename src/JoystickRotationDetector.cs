/*
 * Turns the stick position into a clockwise angle from straight up each frame, then works out from
 * the last three angles whether the stick is being turned clockwise (1), counter-clockwise (-1) or
 * not at all (0). Update stores the angle, or -1 when the stick is near the centre, pushes it into
 * AngleHistory and publishes the smoothed result as direction.
 */
using UnityEngine;

public class JoystickRotationDetector : MonoBehaviour
{

    /// <summary>
    /// Keeps the three newest angles and the three newest per-frame directions; index 0 is always
    /// the newest.
    /// </summary>
    class AngleHistory
    {

        private float angle0;
        private float angle1;
        private float angle2;

        private float direction0;
        private float direction1;
        private float direction2;

        public void PushAngle(float value)
        {
            angle2 = angle1;
            angle1 = angle0;
            angle0 = value;
        }

        private void PushDirection(float value)
        {
            direction2 = direction1;
            direction1 = direction0;
            direction0 = value;
        }

        private float AnalyzeDirectionHistory()
        {
            // A sum, not a mean, of three values each -1, 0 or 1, so its sign is the vote of the
            // last three frames: 1, 1, -1 sums to 1 and gives 1.
            var average = direction0 + direction1 + direction2;
            var outDirection = 0;
            if (average > 0)
                outDirection = 1;
            if (average < 0)
                outDirection = -1;
            if (Mathf.Abs(average) < 0.01f)
                outDirection = 0;
            return outDirection;
        }

        public float AnalyzeDirection()
        {
            var outDirection = 0;

            // A -1 in any of the last three angles means the stick was resting, so a neutral step
            // is recorded and 0 is returned without a vote.
            if (angle0 < 0 || angle1 < 0 || angle2 < 0)
            {
                PushDirection(0);
                return 0;
            }

            // Angles 10, 20, 30 (oldest to newest) give a mean of 15; 30 is above it, so the
            // direction is 1 because the angle grows clockwise.
            var average = (angle1 + angle2)*0.5f;

            if (angle0 > average)                           //Cross agle up. Direction down
                outDirection = 1;
            if (average > angle0)                           //Cross angle down. Direction up
                outDirection = -1;

            // Crossing the top: oldest 350 and newest 5 would compare as a drop, but the stick
            // went clockwise through 0, so the result is forced to 1; the next rule covers the
            // reverse turn.
            if (angle2 > 300 && angle0 < 60)
                outDirection = 1;

            if (angle0 > 300 && angle2 < 60)
                outDirection = -1;

            PushDirection(outDirection);

            return AnalyzeDirectionHistory();
        }
    }

    public float direction;
    public float angle = -1;
    private AngleHistory history = new AngleHistory();

    // Update is called once per frame
    void Update()
    {
        var direction = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        // A deflection below 0.8 counts as the stick resting.
        if (direction.magnitude < 0.8f)
        {
            angle = -1;
            this.direction = 0;
        }
        else
        {
            // Vector2.Angle is unsigned, 0 to 180; left-hand positions are mirrored, so right
            // reads 90 and left reads 270.
            var angle = Vector2.Angle(Vector2.up, direction);
            if (direction.x < 0)
            {
                this.angle = 360 - angle;
            }else
                this.angle = angle;
        }

        // Uses the angle computed here; the released case passes -1 into the history.
        history.PushAngle(angle);
        this.direction = history.AnalyzeDirection();
    }
}
