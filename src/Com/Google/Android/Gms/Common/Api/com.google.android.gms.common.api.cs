/*
 * Declares the result contract that exposes a status, and a callback typed to one such result.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result 
    {
        Status getStatus();
    }

        public interface ResultCallback<R>  where R : Result
        {
            void onResult(R arg_Result_1);
        }
}
