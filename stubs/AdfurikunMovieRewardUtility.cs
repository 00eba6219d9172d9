// Stand-in for an ad SDK's movie reward component (ads are not rebuilt): it keeps the object set by
// setMovieRewardSrcObject, and playMovieReward answers that object through
// SendMessage("MovieRewardCallback", ArrayList{status, "", ""}) that no movie is loaded.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { PREPARE_FINISH, START, PLAY_FINISH, ERROR, NO_LOAD, LIMIT }

    GameObject movieRewardSrcObject;

    public void setMovieRewardSrcObject(GameObject obj)
    {
        movieRewardSrcObject = obj;
    }

    public void playMovieReward()
    {
        if (movieRewardSrcObject != null)
            movieRewardSrcObject.SendMessage("MovieRewardCallback", new ArrayList { (int)ADF_MovieStatus.NO_LOAD, "", "" });
    }
}
