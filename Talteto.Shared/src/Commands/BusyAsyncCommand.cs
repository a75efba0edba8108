/*
 * Wraps MvvmHelpers AsyncCommand so that running the command through Execute sets the page model's
 * IsLoading for the duration of the work. CanExecute, CanExecuteChanged and RaiseCanExecuteChanged
 * are forwarded unchanged to the inner command. Calling ExecuteAsync directly runs the work
 * without touching IsLoading. The generic form runs only when the parameter is a TParameter.
 */
using MvvmHelpers.Commands;
using MvvmHelpers.Interfaces;
using Talteto.Shared.PageModels;
using System;
using System.Threading.Tasks;

namespace Talteto.Shared.Commands
{
    public class BusyAsyncCommand : IAsyncCommand
    {
        readonly BasePageModel _page;
        readonly AsyncCommand _asyncCommand;
        /// <summary>
        /// Kept beside the inner command so Execute can route exceptions thrown by awaiting
        /// ExecuteAsync.
        /// </summary>
        readonly Action<Exception> _onException;

        public BusyAsyncCommand(BasePageModel page, Func<Task> execute, Func<object, bool> canExecute = null, Action<Exception> onException = null, bool continueOnCapturedContext = false)
        {
            _page = page;
            _asyncCommand = new AsyncCommand(execute, canExecute, onException, continueOnCapturedContext);
            _onException = onException;
        }

        public bool CanExecute(object parameter)
        {
            return _asyncCommand.CanExecute(parameter);
        }

        /// <summary>
        /// async void because ICommand.Execute returns void. The finally block resets IsLoading on
        /// success and on failure.
        /// </summary>
        public async void Execute(object parameter)
        {
            try
            {
                _page.IsLoading = true;

                await ExecuteAsync();
            }
            catch (Exception ex) when (_onException != null)
            {
                _onException(ex);
            }
            finally
            {
                _page.IsLoading = false;
            }
        }

		public Task ExecuteAsync()
		{
			return _asyncCommand.ExecuteAsync();
		}

		/// <summary>
		/// Subscriptions go straight to the inner command, so RaiseCanExecuteChanged there reaches
		/// them.
		/// </summary>
		public event EventHandler CanExecuteChanged
        {
            add { _asyncCommand.CanExecuteChanged += value; }
            remove { _asyncCommand.CanExecuteChanged -= value; }
        }

        public void RaiseCanExecuteChanged()
        {
            _asyncCommand.RaiseCanExecuteChanged();
        }
    }

    public class BusyAsyncCommand<TParameter> : IAsyncCommand<TParameter>
    {
        readonly BasePageModel _page;
        /// <summary>
        /// Constructed once in the constructor and never replaced.
        /// </summary>
        AsyncCommand<TParameter> _command;
        readonly Action<Exception> _onException;

        public BusyAsyncCommand(BasePageModel page, Func<TParameter, Task> execute, Func<object, bool> canExecute = null, Action<Exception> onException = null, bool continueOnCapturedContext = false)
        {
            _page = page;
            _command = new AsyncCommand<TParameter>(execute, canExecute, onException, continueOnCapturedContext);
            _onException = onException;
        }

        public Task ExecuteAsync(TParameter parameter)
        {
            return _command.ExecuteAsync(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }

        public async void Execute(object parameter)
        {
            try
            {
                _page.IsLoading = true;

                // A parameter of another type, or null, runs nothing, yet IsLoading still goes
                // true then false. Passing 5 to a BusyAsyncCommand<int> runs the work; passing "5"
                // does not.
                if (parameter is TParameter trueParameter)
                    await ExecuteAsync(trueParameter);
            }
            catch (Exception ex) when (_onException != null)
            {
                _onException(ex);
            }
            finally
            {
                _page.IsLoading = false;
            }
        }

        public void RaiseCanExecuteChanged()
        {
            _command.RaiseCanExecuteChanged();
        }

        public event EventHandler CanExecuteChanged
        {
            add { _command.CanExecuteChanged += value; }
            remove { _command.CanExecuteChanged -= value; }
        }
    }
}
