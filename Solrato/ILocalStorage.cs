/*
 * Sets and reads back one boolean flag for user signup.
 */
namespace Solrato
{
    public interface ILocalStorage
    {
        void SetStringForUserSignup(bool value);

        bool GetValueForUserSignup();
    }
}
