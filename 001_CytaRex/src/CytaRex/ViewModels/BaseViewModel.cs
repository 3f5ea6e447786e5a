/*
 * Provides shared base behaviour for view models: property change notification, events for alerts
 * and loading indicators, and one static user shared across every instance. Derived view models
 * set properties through SetProperty, which stores the value and raises PropertyChanged only when
 * the value actually differs. Alerts and loading overlays are requested by calling Showresponse,
 * showLoading and dismissLoading, which raise events that a subscribing view handles. Exceptions
 * in most of these paths go to ExceptionHandler.ExcCatch instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CytaRex.Models.Common;
using CytaRex.Services.Common;

namespace CytaRex.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Is Loading
        /// </summary>
        private bool _IsLoading;

        /// <summary>
        /// Is Command Button Enabled and visible
        /// </summary>
        private bool _IsCommandButtonEnabled;

        public delegate void ShowResponse(string Response);

        public event ShowResponse ShowResponseAlert;
        public void Showresponse(string Response)
        {
            try
            {
                // Any exception raised while invoking the subscribed handlers is caught below and
                // passed to ExceptionHandler rather than reaching the caller.
                this.ShowResponseAlert(Response);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        public delegate void showLoadingDelegate(string text);

        public event showLoadingDelegate showLoadingEvent;
        public delegate void dismissLoadingDelegate();

        public event dismissLoadingDelegate dismissLoadingEvent;

        public void showLoading(string text)
        {
            try
            {
                this.showLoadingEvent(text);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }
        public void dismissLoading()
        {
            this.dismissLoadingEvent();
        }

        /// <summary>
        /// Is Loading
        /// </summary>
        public bool IsLoading { get { return _IsLoading; } set { SetProperty(ref _IsLoading, value, "IsLoading"); } }

        /// <summary>
        /// Is Command Button Enabled and visible
        /// </summary>
        public bool IsCommandButtonEnabled { get { return _IsCommandButtonEnabled; } set { SetProperty(ref _IsCommandButtonEnabled, value, "IsCommandButtonEnabled"); } }

        /// <summary>
        /// App global user
        /// </summary>
        private static User user;

        /// <summary>
        /// App global user
        /// </summary>
        public static User AppUser
        {
            get
            {
                try
                {
                    // The user is created on first read, so AppUser does not start out null;
                    // assigning null through the setter makes the next read create a fresh User.
                    if (user == null)
                    {
                        user = new User();
                    }

                    return user;
                }
                catch (Exception e)
                {
                    ExceptionHandler.ExcCatch(e);
                    return null;
                }

            }

            set
            {
                user = value;
            }
        }

        /// <summary>
        /// Callers pass the backing field by ref so this method can compare and replace it in
        /// place; propertyName defaults to the calling property's name through CallerMemberName.
        /// </summary>
        protected void SetProperty<U>(ref U backingStore, U value,
            [CallerMemberName] string propertyName = "",
                Action onChanged = null,
            Action<U> onChanging = null)
        {
            try
            {
                // Equal values return early with no callbacks or event, e.g. setting IsLoading to
                // true while it is already true raises nothing.
                if (EqualityComparer<U>.Default.Equals(backingStore, value))
                {
                    return;
                }

                // onChanging receives the new value while backingStore still holds the old one;
                // onChanged runs after assignment and before PropertyChanged is raised.
                onChanging?.Invoke(value);

                backingStore = value;
                onChanged?.Invoke();
                OnPropertyChanged(propertyName);
            } catch (Exception e) {
                ExceptionHandler.ExcCatch(e);
            }

        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            try
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        public virtual void RaiseValuePropertyChanged()
        {
            try
            {
                // With no subscribers there is nothing to notify; otherwise the event is raised
                // for the fixed property name "Value", not the caller's name.
                if (PropertyChanged == null)
                    return;

                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Value"));
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }
    }
}
