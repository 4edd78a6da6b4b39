/*
 * Contract for keeping per-execution state in UserState and reading DataContext properties by
 * name; BaseChildActivity implements it.
 */
using System.Activities;

namespace UiPath.Shared.Activities.Contracts
{
    public interface IBaseChildActivity
    {
        T GetFromUserState<T>(AsyncCodeActivityContext context) where T : class;

        void SetToUserState<T>(AsyncCodeActivityContext context, T value) where T : class;

        T GetFromContext<T>(ActivityContext context, string propertyName) where T : class;
    }
}
