/*
 * Maps integer easing codes to and from their names, and evaluates the chosen curve at a point in
 * time. A caller picks a code from the constants, or gets one from text through getByString, then
 * calls ease with elapsed time, start value, total change and duration. getByInt turns a code back
 * into its name. ease keeps no state and calls itself only for the bounce variants, which reuse
 * BOUNCE_OUT.
 */
using System;

public class Easing {
	/// <summary>
	/// These values must match the bare case labels 0 to 25 in ease, so renumbering a constant
	/// without changing its case changes which curve it selects.
	/// </summary>
	public const int LINEAR = 0;

	public const int QUADRATIC_IN = 1;
	public const int QUADRATIC_OUT = 2;
	public const int QUADRATIC_IN_OUT = 3;

	public const int CUBIC_IN = 4;
	public const int CUBIC_OUT = 5;
	public const int CUBIC_IN_OUT = 6;

	public const int QUARTIC_IN = 7;
	public const int QUARTIC_OUT = 8;
	public const int QUARTIC_IN_OUT = 9;

	public const int SINE_IN = 10;
	public const int SINE_OUT = 11;
	public const int SINE_IN_OUT = 12;

	public const int EXPONENTIAL_IN = 13;
	public const int EXPONENTIAL_OUT = 14;
	public const int EXPONENTIAL_IN_OUT = 15;

	public const int CIRCLE_IN = 16;
	public const int CIRCLE_OUT = 17;
	public const int CIRCLE_IN_OUT = 18;

	public const int ELASTIC_IN = 19;
	public const int ELASTIC_OUT = 20;
	public const int ELASTIC_IN_OUT = 21;

	public const int BOUNCE_IN = 22;
	public const int BOUNCE_OUT = 23;
	public const int BOUNCE_IN_OUT = 24;

	public const int NONE = 25;

	/// <summary>
	/// The match is exact and case-sensitive; any unknown or null string falls back to LINEAR
	/// rather than failing.
	/// </summary>
	public static int getByString(string str) {
		if (str == "LINEAR") {
			return LINEAR;
		} else if (str == "QUADRATIC_IN") {
			return QUADRATIC_IN;
		} else if (str == "QUADRATIC_OUT") {
			return QUADRATIC_OUT;
		} else if (str == "QUADRATIC_IN_OUT") {
			return QUADRATIC_IN_OUT;
		} else if (str == "CUBIC_IN") {
			return CUBIC_IN;
		} else if (str == "CUBIC_OUT") {
			return CUBIC_OUT;
		} else if (str == "CUBIC_IN_OUT") {
			return CUBIC_IN_OUT;
		} else if (str == "QUARTIC_IN") {
			return QUARTIC_IN;
		} else if (str == "QUARTIC_OUT") {
			return QUARTIC_OUT;
		} else if (str == "QUARTIC_IN_OUT") {
			return QUARTIC_IN_OUT;
		} else if (str == "SINE_IN") {
			return SINE_IN;
		} else if (str == "SINE_OUT") {
			return SINE_OUT;
		} else if (str == "SINE_IN_OUT") {
			return SINE_IN_OUT;
		} else if (str == "EXPONENTIAL_IN") {
			return EXPONENTIAL_IN;
		} else if (str == "EXPONENTIAL_OUT") {
			return EXPONENTIAL_OUT;
		} else if (str == "EXPONENTIAL_IN_OUT") {
			return EXPONENTIAL_IN_OUT;
		} else if (str == "CIRCLE_IN") {
			return CIRCLE_IN;
		} else if (str == "CIRCLE_OUT") {
			return CIRCLE_OUT;
		} else if (str == "CIRCLE_IN_OUT") {
			return CIRCLE_IN_OUT;
		} else if (str == "ELASTIC_IN") {
			return ELASTIC_IN;
		} else if (str == "ELASTIC_OUT") {
			return ELASTIC_OUT;
		} else if (str == "ELASTIC_IN_OUT") {
			return ELASTIC_IN_OUT;
		} else if (str == "BOUNCE_IN") {
			return BOUNCE_IN;
		} else if (str == "BOUNCE_OUT") {
			return BOUNCE_OUT;
		} else if (str == "BOUNCE_IN_OUT") {
			return BOUNCE_IN_OUT;
		} else if (str == "NONE") {
			return NONE;
		}

		return LINEAR;
	}

	/// <summary>
	/// Any code outside 0 to 25 is named LINEAR, so passing such a code through getByInt and back
	/// through getByString yields 0.
	/// </summary>
	public static string getByInt(int i) {
		if (i == LINEAR) {
			return "LINEAR";
		} else if (i == QUADRATIC_IN) {
			return "QUADRATIC_IN";
		} else if (i == QUADRATIC_OUT) {
			return "QUADRATIC_OUT";
		} else if (i == QUADRATIC_IN_OUT) {
			return "QUADRATIC_IN_OUT";
		} else if (i == CUBIC_IN) {
			return "CUBIC_IN";
		} else if (i == CUBIC_OUT) {
			return "CUBIC_OUT";
		} else if (i == CUBIC_IN_OUT) {
			return "CUBIC_IN_OUT";
		} else if (i == QUARTIC_IN) {
			return "QUARTIC_IN";
		} else if (i == QUARTIC_OUT) {
			return "QUARTIC_OUT";
		} else if (i == QUARTIC_IN_OUT) {
			return "QUARTIC_IN_OUT";
		} else if (i == SINE_IN) {
			return "SINE_IN";
		} else if (i == SINE_OUT) {
			return "SINE_OUT";
		} else if (i == SINE_IN_OUT) {
			return "SINE_IN_OUT";
		} else if (i == EXPONENTIAL_IN) {
			return "EXPONENTIAL_IN";
		} else if (i == EXPONENTIAL_OUT) {
			return "EXPONENTIAL_OUT";
		} else if (i == EXPONENTIAL_IN_OUT) {
			return "EXPONENTIAL_IN_OUT";
		} else if (i == CIRCLE_IN) {
			return "CIRCLE_IN";
		} else if (i == CIRCLE_OUT) {
			return "CIRCLE_OUT";
		} else if (i == CIRCLE_IN_OUT) {
			return "CIRCLE_IN_OUT";
		} else if (i == ELASTIC_IN) {
			return "ELASTIC_IN";
		} else if (i == ELASTIC_OUT) {
			return "ELASTIC_OUT";
		} else if (i == ELASTIC_IN_OUT) {
			return "ELASTIC_IN_OUT";
		} else if (i == BOUNCE_IN) {
			return "BOUNCE_IN";
		} else if (i == BOUNCE_OUT) {
			return "BOUNCE_OUT";
		} else if (i == BOUNCE_IN_OUT) {
			return "BOUNCE_IN_OUT";
		} else if (i == NONE) {
			return "NONE";
		}

		return "LINEAR";
	}

	/**
     * Returns a value based on the t value (indicating where it is during an
     * animation).
     * @param time Normalized between 0 and {@code duration}
     */
	public static double ease (int easing, double time, double start, double change, double duration) {
		// This check runs before the switch, so every code returns start + change once time
		// reaches duration, including NONE and unknown codes that otherwise stay at start;
		// duration 0 with time 0 also ends here.
		if (time >= duration)
			return start + change;

		switch (easing) {
		case 0:
			return change * time / duration + start;
		case 1:
		// quadratic in
			return change * (time /= duration) * time + start;
		case 2:
		// quadratic out
			return -change * (time /= duration) * (time - 2) + start;
		case 3: {
			// quadratic inout
			if ((time = time / (duration / 2)) < 1) {
				return change / 2 * time * time + start;
			}

			// --time shifts the second half into 0..1 so it mirrors the first half and reaches
			// start + change at the end.
			return -change / 2 * ((--time) * (time - 2) - 1) + start;
		}
		case 4:
		// cubic in

			return change * (time /= duration) * time * time + start;
		case 5:
		// cubic out
			return change * ((time = time / duration - 1) * time * time + 1) + start;
		case 6: {
			// cubic in out
			if ((time = time / (duration / 2)) < 1) {
				return change / 2 * time * time * time + start;
			}

			return change / 2 * ((time -= 2) * time * time + 2) + start;
		}	
		case 7:
		// quartic in
			return change * (time /= duration) * time * time * time + start;
		case 8:
		// quartic out
			return -change * ((time = time / duration - 1) * time * time * time - 1) + start;
		case 9: {
			// quartic in out
			if ((time = time / (duration / 2)) < 1) {
				return change / 2 * time * time * time * time + start;
			}

			return -change / 2 * ((time -= 2) * time * time * time - 2) + start;
		}
		case 10:
		// sine in
			return -change * (float)Math.Cos(time / duration * (Math.PI / 2)) + change + start;
		case 11:
		// sine out
			return change * (float)Math.Sin(time / duration * (Math.PI / 2)) + start;
		case 12:
		// sine in out
			return -change / 2 * ((float)Math.Cos(Math.PI * time / duration) - 1) + start;
		case 13:
		// exponential in
			return (time == 0) ? start : change * (float)Math.Pow(2, 10 * (time / duration - 1)) + start;
		case 14:
		// exponential out
			return (time == duration) ? start+change : change * (-(float)Math.Pow(2, -10 * time / duration) + 1) + start;
		case 15:
			// exponential in out
			if (time == 0) {
				return start;
			}
			if (time == duration) {
				return start+change;
			}
			if ((time = time / (duration / 2)) < 1) {
				return change / 2 * (float)Math.Pow(2, 10 * (time - 1)) + start;
			}

			return change / 2 * (-(float)Math.Pow(2, -10 * --time) + 2) + start;
		case 16:
		// circle in
			return  -change * ((float)Math.Sqrt(1 - (time /= duration) * time) - 1) + start;
		case 17:
		// circle out
			return change * (float)Math.Sqrt(1 - (time = time / duration - 1) * time) + start;
		case 18:
		// circle in out
			if ((time = time / (duration / 2)) < 1) {
				return  -change / 2 * ((float) Math.Sqrt(1 - time * time) - 1) + start;
			}
			return change / 2 * ((float) Math.Sqrt(1 - (time -= 2) * time) + 1) + start;
		case 19: {
			// elastic in
			if (time == 0) {
				return start;
			}
			if ((time = time / duration) == 1) {
				return start+change;
			}
			
			// p is the period as a share of duration. a stays 1 unless |change| exceeds 1, in
			// which case the amplitude becomes change and the phase s a quarter period; otherwise
			// s comes from asin(change), which is defined because |change| <= 1 on that branch.
			double p = duration * .3;
			double a = 1;
			double s = 0;
			if (a < Math.Abs(change)) {
				a = change;
				s = p / 4;
			} else {
				s = p / (2 * Math.PI) * Math.Asin(change / a);
			}
			// time -= 1 makes time run from -1 to 0, so the 2^(10*time) envelope grows toward the
			// end.
			return -(a * Math.Pow(2, 10 * (time -= 1)) *
				Math.Sin((time * duration - s) * (2 * Math.PI) / p)) + start;
		}
		case 20: {
			// elastic out
			if (time == 0) {
				return start;
			}
			if ((time = time / duration) == 1) {
				return start+change;
			}
			
			double p = duration * 0.3;
			double a = 1;
			double s = 0;
			if (a < Math.Abs(change)) {
				a = change;
				s = p / 4;
			} else {
				s = p / (2 * Math.PI) * Math.Asin(change / a);
			}

			return a * Math.Pow(2, -10 * time) *
				Math.Sin((time * duration - s) * (2 * Math.PI) / p) + change + start;
		}
		case 21: {
			// elastic in out
			if (time == 0) {
				return start;
			}
			if ((time = time / (duration / 2)) == 2) {
				return start+change;
			}
			
			double p = duration * (.3 * 1.5);
			double a = 1;
			double s = 0;
			if (a < Math.Abs(change)) {
				a = change;
				s = p / 4;
			} else {
				s = p / (2 * Math.PI) * Math.Asin(change / a);
			}

			if (time < 1) {
				return -.5 * (a * Math.Pow(2, 10 * (time -= 1)) *
					Math.Sin((time * duration - s) * (2 * Math.PI) / p)) + start;
			}
			return a * Math.Pow(2, -10 * (time -= 1)) *
				Math.Sin((time * duration - s) * (2 * Math.PI) / p) * 0.5 + change + start;
		}
		case 22:
		// bounce in
			return change - ease(BOUNCE_OUT, duration - time, 0, change, duration) + start;
		case 23:
		// bounce out
			if ((time /= duration) < (1 / 2.75)) {
				return change * (7.5625 * time * time) + start;

			} else if (time < (2 / 2.75)) {
				return change * (7.5625 * (time -= (1.5 / 2.75)) * time + .75) + start;

			} else if (time < (2.5 / 2.75)) {
				return change * (7.5625 * (time -= (2.25 / 2.75)) * time + .9375) + start;
			}

			return change * (7.5625 * (time -= (2.625 / 2.75)) * time + .984375) + start;
		case 24:
		// bounce in out
			if (time < duration / 2) {
				return ease (BOUNCE_IN, time * 2, 0, change, duration) * 0.5 + start;
			}
		
			return ease(BOUNCE_OUT, time * 2 - duration, 0, change, duration) * 0.5 + change * .5 + start;
		// NONE and unrecognised codes hold start until the end check above applies.
		case 25:
			return start;
		default:
			return start;
		}
	}
}
