/*
 * Records the state of a night session and exports it as a string map: camera lists and counts,
 * level, energy, lamp, the active camera and closed doors. The constructor sets the two string
 * fields to "-" and the rest to -1. SetAllParams replaces all eight fields at once, and
 * GetAllParams emits them under keys matching the field names.
 */
namespace AnalyticsPack
{


    /// <summary>
    /// Параметры игроков
    /// </summary>
    public class EventsNights : IEngineParams
    {
        /// <summary>
        /// список камер доступных
        /// </summary>
        public string total_avaliable_cameras;

        /// <summary>
        /// количество доступных камер
        /// </summary>
        public int total_avaliable_cameras_count;

        /// <summary>
        /// A plain integer, reported under "level" without formatting.
        /// </summary>
        public int level;

        /// <summary>
        /// список камер сломанных
        /// </summary>
        public string list_do_not_work_cameras;

        /// <summary>
        /// энергия
        /// </summary>
        public float energy;

        /// <summary>
        /// lampa enabled
        /// </summary>
        public int enable_lamp;

        /// <summary>
        /// что включенно доступно сейчас
        /// </summary>
        public int current_camera;

        /// <summary>
        /// список дверей закрытых
        /// </summary>
        public int close_door_list;

        public EventsNights()
        {
            // With strings at "-" and numbers at -1, an untouched instance reports "-" for both
            // lists, "-1.00" for energy and "-1" for the rest.
            SetAllParams("-", -1, -1, "-", -1, -1, -1, -1);
        }

        /// <summary>
        /// Strings are stored as given. Nothing checks that the camera list text agrees with
        /// total_avaliable_cameras_count.
        /// </summary>
        public void SetAllParams(
            string total_avaliable_cameras,
            int total_avaliable_cameras_count,
            int level,
            string list_do_not_work_cameras,
            float energy,
            int enable_lamp,
            int current_camera,
            int close_door_list)
        {
            this.total_avaliable_cameras = total_avaliable_cameras;
            this.total_avaliable_cameras_count = total_avaliable_cameras_count;
            this.level = level;
            this.list_do_not_work_cameras = list_do_not_work_cameras;
            this.energy = energy;
            this.enable_lamp = enable_lamp;
            this.current_camera = current_camera;
            this.close_door_list = close_door_list;
        }

        public System.Collections.Generic.Dictionary<string, string> GetAllParams()
        {
            UpdateAllParams();

            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            // The string fields go into the map unchanged, so whatever text the caller set is
            // passed straight through.
            parameters.Add("total_avaliable_cameras", total_avaliable_cameras);
            parameters.Add("total_avaliable_cameras_count", total_avaliable_cameras_count.ToString());
            parameters.Add("level", level.ToString());
            parameters.Add("list_do_not_work_cameras", list_do_not_work_cameras);
            // Energy is the only float here; it is written with two decimals in the current
            // culture, so 57.5 becomes "57.50".
            parameters.Add("energy", energy.ToString("0.00"));
            parameters.Add("enable_lamp", enable_lamp.ToString());
            parameters.Add("current_camera", current_camera.ToString());
            parameters.Add("close_door_list", close_door_list.ToString());

            return parameters;
        }

        private void UpdateAllParams()
        {
        }
    }
}
