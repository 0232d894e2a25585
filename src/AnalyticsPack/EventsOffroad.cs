/*
 * Captures the player's off-road setup and flattens it into a string map: track, car, four
 * handling stats, colour, type, money and camera. The constructor sets all ten fields to -1
 * through SetAllParams. GetAllParams reports the four float stats with two decimals and the rest
 * as plain integers, under keys equal to the field names.
 */
namespace AnalyticsPack
{


    /// <summary>
    /// Параметры игроков
    /// </summary>
    public class EventsOffroad : IEngineParams
    {
        public int selected_track;

        public int selected_auto;

        public float speed;

        public float brake;

        public float acceleration;

        public float mobility;

        public int selected_car_color;

        public int selected_car_type;

        public int money;

        public int camera_position;

        public EventsOffroad()
        {
            // Fills every field with -1, so unset values show as "-1" or "-1.00" rather than 0.
            // The int literal converts to float for the four stat parameters.
            SetAllParams(-1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
        }

        /// <summary>
        /// Positional setter: two selection ints come first, then the four float stats, then the
        /// colour, type, money and camera ints. Each field is overwritten on every call.
        /// </summary>
        public void SetAllParams(
            int selected_track,
            int selected_auto,
            float speed,

            float brake,
            float acceleration,
            float mobility,
            int selected_car_color,
            int selected_car_type,

            int money,
            int camera_position)
        {
            this.selected_track = selected_track;
            this.selected_auto = selected_auto;
            this.speed = speed;
            this.brake = brake;
            this.acceleration = acceleration;
            this.mobility = mobility;
            this.selected_car_color = selected_car_color;
            this.selected_car_type = selected_car_type;
            this.money = money;
            this.camera_position = camera_position;

        }

        public System.Collections.Generic.Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            parameters.Add("selected_track", selected_track.ToString());
            parameters.Add("selected_auto", selected_auto.ToString());
            // "0.00" rounds to two places in the current culture, so 3.5 becomes "3.50" and the
            // default -1 becomes "-1.00".
            parameters.Add("speed", speed.ToString("0.00"));
            parameters.Add("brake", brake.ToString("0.00"));
            parameters.Add("acceleration", acceleration.ToString("0.00"));
            parameters.Add("mobility", mobility.ToString("0.00"));
            parameters.Add("selected_car_color", selected_car_color.ToString());
            parameters.Add("selected_car_type", selected_car_type.ToString());
            parameters.Add("money", money.ToString());
            parameters.Add("camera_position", camera_position.ToString());

            return parameters;
        }

        private void UpdateAllParams()
        {
        }
    }
}
