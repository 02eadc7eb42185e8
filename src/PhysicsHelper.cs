using UnityEngine;

public class PhysicsHelper  
{
  /// <summary>
  /// This splits the cue ball velocity at impact. The object ball gets the part along the line of
  /// centres, and the cue ball gets the part at right angles to it. Vector3.Angle returns degrees,
  /// hence the PI/180.
  /// </summary>
  public Vector3 getBallVelocityAfterCollision(Vector3 whiteImpactPosition, Vector3 targetPosition, Vector3 whiteImpactVelocity,
    float forceMultiplier, float radius, float bounceParam, bool showTarget)
  {
    //normalizowany wektor miedzy bia³¹ a bil¹ impact point -> target position
    Vector3 directionForCollision = Vector3.Normalize(targetPosition - whiteImpactPosition);

    //z iloczynu wektorowego prêdkoœci bia³ej i kierunku distanceVectora otrzymujemy wektor pionowy do obu jednoczeœnie.
    Vector3 normalAfterCollision = Vector3.Cross(whiteImpactVelocity, directionForCollision);

    //iloczyn wektorowy normalnego wektora kolizji i distanceVector daje nam wektor kierunkowy kuli po kolizji.
    Vector3 directionVastAfterCollision = Vector3.Cross(directionForCollision, normalAfterCollision);
    // When the velocity and the direction are parallel, the cross product is zero and stays zero
    // after normalising. Sin 0 zeroes the result anyway.
    directionVastAfterCollision = Vector3.Normalize(directionVastAfterCollision);

    //obliczamy k¹t miedzy v0 bia³ej a wektorem kierunku uderzenia 
    float whiteAngleAfterCollision = Vector3.Angle(Vector3.Normalize(whiteImpactVelocity), directionForCollision);


    //w tym miejscu jest idea follow upa. Wybór co ma poruszaæ piln¹ docelow¹ lub bia³¹.
    if (showTarget)
    {
      // Example: |v| = 2 at 30 degrees gives 2 * cos 30 = 1.73 for the target and 2 * sin 30 = 1.0
      // for the cue ball.
      return directionForCollision * whiteImpactVelocity.magnitude * Mathf.Cos((Mathf.PI / 180) * whiteAngleAfterCollision);
    }
    else
    {
      return directionVastAfterCollision * whiteImpactVelocity.magnitude * Mathf.Sin((Mathf.PI / 180) * whiteAngleAfterCollision);
    }
  }

  /// <summary>
  /// This is the inverse of the split: speed before = speed after / cos(angle), so 1.5 at 60
  /// degrees gives 3. Near 90 degrees cos approaches zero and the result grows without bound.
  /// preImpactDirection must be unit length for the returned magnitude to hold.
  /// </summary>
  public Vector3 getWhiteVelocityBeforeCollision(Vector3 whiteImpactPosition, Vector3 targetPosition, Vector3 afterImpactVelocity, Vector3 preImpactDirection,
    float forceMultiplier, float radius, float bounceParam)
  {
    //normalizowanie predkosci bialej bili po kolizji aby uzyskac jej kierunek
    Vector3 normalizedAfterVelocity = Vector3.Normalize(afterImpactVelocity);
    
    //kat pomiedzy predkoscia po kolizji, a wektorem hitting direction
    float v0Angle = Vector3.Angle(preImpactDirection, normalizedAfterVelocity);

    //prêdkoœæ wyliczona z zasady zachowania pêdu.
    float whiteInitialVelocity = afterImpactVelocity.magnitude / Mathf.Cos(Mathf.PI / 180 * v0Angle);

    return preImpactDirection * whiteInitialVelocity;
  }

  /// <summary>
  /// Rotates point about an axis through the origin, with the angle in degrees. The expanded terms
  /// match the rotation formula only for a unit-length axis. Example: (1,0,0) about (0,0,1) by 90
  /// gives (0,1,0).
  /// </summary>
  public Vector3 RotatePointAroundVector(Vector3 point, Vector3 vector, float theAngle)
  {
    float a = point.x * vector.x;
    float b = point.y * vector.x;
    float c = point.z * vector.x;

    float d = point.x * vector.y;
    float e = point.y * vector.y;
    float g = point.z * vector.y;

    float i = point.x * vector.z;
    float m = point.y * vector.z;
    float n = point.z * vector.z;

    float p = Mathf.Sin((Mathf.PI / 180) * theAngle);
    float r = Mathf.Cos((Mathf.PI / 180) * theAngle);

    float x = (vector.x * (a + e + n)) + ((point.x * ((vector.y * vector.y) + (vector.z * vector.z)) - vector.x * (e + n)) * r) + ((-m + g) * p);
    float y = (vector.y * (a + e + n)) + ((point.y * ((vector.x * vector.x) + (vector.z * vector.z)) - vector.y * (a + n)) * r) + ((i - c) * p);
    float z = (vector.z * (a + e + n)) + ((point.z * ((vector.x * vector.x) + (vector.y * vector.y)) - vector.z * (a + e)) * r) + ((-d + b) * p);

    return new Vector3(x, y, z);
  }

  /// <summary>
  /// This uses v = v0 + a t at the impact time. For example, v0 = 2, a = -1 and distance 1.5 give t
  /// = 1 and speed 1. It returns 0 when the ball cannot cover the distance.
  /// </summary>
  public float getSpeedAfterDistance(float distance, float a, float v0)
  {
    float t = 0;
    if (getTimeToImpact(v0, a, distance, out t))
    {
      float predictedVelocity = a * t + v0;
      return predictedVelocity;
    }
    return 0.0f;
  }

  /// <summary>
  /// returns distance covered by ball after time (for example every frame)
  /// </summary>
  /// <param name="velocityOnStart">current velocity of ball</param>
  /// <param name="realAcceleration">acceleration of ball</param>
  /// <param name="time">current time slice</param>
  public float getDistanceFromVelocity(float velocityOnStart, float realAcceleration, float time)
  {
    // Only the magnitude of the deceleration is used, so either sign gives the same result.
    if (realAcceleration < 0.0f)
      realAcceleration = -realAcceleration;
    float timeToStop = velocityOnStart / realAcceleration;
    if (time < timeToStop && time > 0)
    {
      return velocityOnStart * time - (realAcceleration * time * time) / 2.0f;
    }
    // This is reached at or after the stop, and also for time <= 0, and returns the full stopping
    // distance v0*v0/(2a). Example: v0 = 2, a = 1 stops at t = 2 after covering 2; at t = 1 it has
    // covered 1.5.
    return (realAcceleration * timeToStop * timeToStop) / 2.0f;
  }

  /// <summary>
  /// equation solving which returns time to impact into ball
  /// </summary>
  /// <param name="velocityOnStart">current velocity of ball</param>
  /// <param name="realAcceleration">acceleration of ball</param>
  /// <param name="distanceToImpact">distance to impactPosition</param>
  /// <param name="timeToImpact">time to collision</param>
  public bool getTimeToImpact(float velocityOnStart, float realAcceleration, float distanceToImpact, out float timeToImpact)
  {
    // Solves distance = v0 t + a t*t/2. A negative discriminant means the ball stops before
    // reaching the distance, which is reported as false with time 0.
    float equationDelta = velocityOnStart * velocityOnStart + 2 * realAcceleration * distanceToImpact;

    if (equationDelta >= 0.0f)   //only for equations which have solution
    {
      float firstSolution = -(velocityOnStart - Mathf.Sqrt(velocityOnStart * velocityOnStart + 2 * realAcceleration * distanceToImpact)) / realAcceleration;
      float secondSolution = -(velocityOnStart + Mathf.Sqrt(velocityOnStart * velocityOnStart + 2 * realAcceleration * distanceToImpact)) / realAcceleration;

      // With deceleration, the earlier root is the first arrival and the later one belongs to the
      // parabola coming back. With a >= 0 the larger root is taken.
      if (realAcceleration < 0)                       //parabola has coefficient a<0
      {
        if (firstSolution < secondSolution)
        {
          timeToImpact = firstSolution;
          if (firstSolution < 0.0f)                  //checking if value is not <0.0 - error
            timeToImpact = secondSolution;
        }
        else
        {
          timeToImpact = secondSolution;
          if (secondSolution < 0.0f)                 //checking if value is not <0.0 - error
            timeToImpact = firstSolution;
        }
      }
      else                                           //other case
      {
        if (firstSolution > secondSolution)
        {
          timeToImpact = firstSolution;
          if (firstSolution < 0.0f)
            timeToImpact = secondSolution;
        }
        else
        {
          timeToImpact = secondSolution;
          if (secondSolution < 0.0f)
            timeToImpact = firstSolution;
        }
      }

      // If both roots are negative, the chosen time is negative and is clamped to 0.
      if (timeToImpact < 0.0f)
      {
        timeToImpact = 0;
      }
      return true;
    }
    timeToImpact = 0.0f;
    return false;
  }

  /// <summary>
  /// Measures the target's distance from the point one direction vector ahead of white and from the
  /// point one unit sideways along impactNormal. The result is true when the forward point is
  /// closer, so it depends on the length of direction.
  /// </summary>
  public bool checkIfCollisionWillHappen(Vector3 whitePosition, Vector3 targetPosition, Vector3 direction)
  {
    Vector3 normalizedDirection = Vector3.Normalize(targetPosition - whitePosition);
    Vector3 interNormal = Vector3.Cross(direction, normalizedDirection);
    Vector3 impactNormal = Vector3.Cross(normalizedDirection, interNormal);
    impactNormal = Vector3.Normalize(impactNormal);

    float distance = (targetPosition - whitePosition - impactNormal).magnitude;
    float distance2 = (targetPosition - whitePosition - direction).magnitude;

    if (distance2 < distance)
    {
      return true;
    }
    return false;
  }

  public bool CheckIfUpsideDown(Transform transf)
  {
    // True when the transform's up axis points toward negative world z.
    if (transf.up.z < 0)
      return true;
    return false;
  }
}
