/// <summary>
/// Stores one reading: a cut angle and two flags, each true only when its constructor integer was
/// 0. The values are set once and then only read through the three properties.
/// </summary>
class SensorReading {

    private bool _incline_top; //0=inline top; 1= vertical top
    private bool _incline_bot; //0=inline bot; 1= vertical bot
    private double _cut_angle;


    public SensorReading( int incl_top, double angle, int incl_bot) {

        set_in_vert(incl_top, out _incline_top);        
        _cut_angle = angle;
        set_in_vert(incl_bot, out _incline_bot);

    }


    public bool FirstIsZero {
        get { return _incline_top; }
    }

    public double Reading {
        get { return _cut_angle; }

    }
    public bool SecondIsZero {
        get { return _incline_bot; }
    }

    /// <summary>
    /// Maps 0 to true and any other value, such as 1 or -5, to false. The out parameter writes
    /// straight into whichever field the constructor passes.
    /// </summary>
    private void set_in_vert(int i, out bool p) {
        if (i == 0) {
            p = true;

        } else {
            p = false;
        }
    }


}
