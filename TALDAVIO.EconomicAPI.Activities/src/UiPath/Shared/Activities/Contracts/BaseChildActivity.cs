/*
 * Helpers that keep one object in an async activity context's UserState slot and read a named
 * DataContext property, cast to the requested reference type.
 */
using System.Activities;

namespace UiPath.Shared.Activities.Contracts
{
    public class BaseChildActivity : IBaseChildActivity
    {
        public T GetFromUserState<T>(AsyncCodeActivityContext context) where T : class
        {
            // Returns null both when nothing is stored and when the stored object is of another
            // type.
            if (context.UserState is T concreteUserState)
                return concreteUserState;

            return default(T);
        }

        public void SetToUserState<T>(AsyncCodeActivityContext context, T value) where T: class
        {
            // Replaces any object already stored, because UserState holds a single value.
            context.UserState = value;
        }

        public virtual T GetFromContext<T>(ActivityContext context, string propertyName) where T : class
        {
            // A property whose value is not a T yields null through as.
            return context.DataContext.GetProperties()[propertyName]
                .GetValue(context.DataContext) as T;
        }
    }
}
