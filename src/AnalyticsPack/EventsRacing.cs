/*
 * Holds a racing snapshot and exposes it as a string map: car stats, chosen car, location, race
 * and tyre types, money, camera, lap, position, track progress and damage. The constructor sets
 * all seventeen fields to -1 through SetAllParams, and GetAllParams writes them under keys equal
 * to the field names. Unlike EventsFightings or EventsSurvival, floats here use plain ToString
 * with no fixed format. A default value therefore reports as "-1", and 0.456 reports as "0.456".
 */
namespace AnalyticsPack
{


    /// <summary>
    /// Параметры игроков
    /// </summary>
    public class EventsRacing : IEngineParams
    {
        public float top_speed;

        public float acceleration;

        public float handing;

        public float breaking;

        public float reliability;

        public float nitro;

        public float slow_motion;

        public int auto_name;

        public int location;

        public int race_type;

        public int tires_type;

        public int money;

        public int camera_position;

        public int current_lap;

        public int current_position;

        public float pass_part_of_track;

        public float damage;

        public EventsRacing()
        {
            // Seventeen -1 arguments, one per field; -1 converts to float for the nine float
            // parameters.
            SetAllParams(-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
        }
        /// <summary>
        /// Positional setter with seven floats first, then eight ints, then two floats at the end
        /// (pass_part_of_track and damage). Inserting or removing a parameter shifts every later
        /// value.
        /// </summary>
        public void SetAllParams(
            float top_speed,
            float acceleration,
            float handing,
            float breaking,
            float reliability,
            float nitro,
            float slow_motion,
            int auto_name,
            int location,

            int race_type,
            int tires_type,
            int money,

            int camera_position,
            int current_lap,
            int current_position,

            float pass_part_of_track,
            float damage)
        {
            this.top_speed = top_speed;
            this.acceleration = acceleration;
            this.handing = handing;
            this.breaking = breaking;
            this.reliability = reliability;
            this.nitro = nitro;
            this.slow_motion = slow_motion;
            this.auto_name = auto_name;
            this.location = location;
            this.race_type = race_type;
            this.tires_type = tires_type;
            this.money = money;
            this.camera_position = camera_position;
            this.current_lap = current_lap;
            this.current_position = current_position;
            this.pass_part_of_track = pass_part_of_track;
            this.damage = damage;
        }

        public System.Collections.Generic.Dictionary<string, string> GetAllParams()
        {
            // The hook is empty, so the map mirrors the last values set.
            UpdateAllParams();

            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            // Unformatted float text uses the current culture and as many digits as the value
            // needs. Output can therefore be long or use a comma separator, and it does not line
            // up with the two-decimal text of the other event classes.
            parameters.Add("top_speed", top_speed.ToString());
            parameters.Add("acceleration", acceleration.ToString());
            parameters.Add("handing", handing.ToString());
            parameters.Add("breaking", breaking.ToString());
            parameters.Add("reliability",  reliability.ToString() );
            parameters.Add("nitro", nitro.ToString());
            parameters.Add("slow_motion",  slow_motion.ToString() );
            parameters.Add("auto_name",  auto_name.ToString() );
            parameters.Add("location", location.ToString());
            parameters.Add("race_type", race_type.ToString());
            parameters.Add("tires_type",  tires_type.ToString() );
            parameters.Add("money", money.ToString());
            parameters.Add("camera_position",  camera_position.ToString() );
            parameters.Add("current_lap", current_lap.ToString());
            parameters.Add("current_position",  current_position.ToString() );
            // Track progress is reported raw: 0.25 reads "0.25", while a value like one third
            // comes out with many decimals.
            parameters.Add("pass_part_of_track", pass_part_of_track.ToString());
            parameters.Add("damage", damage.ToString());

            return parameters;
        }

        private void UpdateAllParams()
        {
        }
    }
}
