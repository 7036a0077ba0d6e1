/*
 * A PID controller turns the error between a setpoint and a measured value into a correction from
 * proportional, accumulated integral and difference-based derivative terms. VelocityContext holds
 * a desired world velocity and a desired direction that falls back to forward when unset.
 */
using UnityEngine;

[System.Serializable]
public class PID {

    public double pFactor, iFactor, dFactor;

    double integral;
    double lastError;

    /// <summary>
    /// The vector packs the gains as x = P, y = I, z = D.
    /// </summary>
    public PID(Vector3 factors) {
        pFactor = factors.x;
        iFactor = factors.y;
        dFactor = factors.z;
    }

    public PID(double pFactor, double iFactor, double dFactor) {
        this.pFactor = pFactor;
        this.iFactor = iFactor;
        this.dFactor = dFactor;
    }

    /// <summary>
    /// Each call updates the integral and the last error, so calls must come in time order.
    /// timeFrame must be nonzero. With setpoint 10, actual 8 and timeFrame 0.5, the error is 2, the
    /// integral is 1 and the derivative is 4.
    /// </summary>
    public double Update(double setpoint, double actual, double timeFrame) {
        double present = setpoint - actual;
        integral += present * timeFrame;
        double deriv = (present - lastError) / timeFrame;
        lastError = present;
        return present * pFactor + integral * iFactor + deriv * dFactor;
    }
}

[System.Serializable]
public class VelocityContext {

    [SerializeField] Vector3 desiredDirection;

    public Vector3 DesiredWorldVelocity {
        get;
        set;
    }

    public Vector3 DesiredDirection {
        set {
            desiredDirection = value;
        }
        get {
            // A zero vector is replaced by forward, so readers always get a nonzero direction.
            return (desiredDirection == Vector3.zero) ? Vector3.forward : desiredDirection;
        }
    }
}
