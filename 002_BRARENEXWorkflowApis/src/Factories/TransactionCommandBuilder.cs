using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Transactions.Exchange.Args;

namespace BRARENEX.Workflow.Apis.Factories
{
    /// <summary>
    /// Builds what a journal rule journals: with EnableAll every mail (the Global command), but the
    /// unconditional exceptions; else only the organization's internal mail (the default, no command).
    /// </summary>
    public class TransactionCommandBuilder
    {
        public const string Global = "Global";

        private readonly List<TransactionCommandArgsDto> _commands = new List<TransactionCommandArgsDto>();

        public TransactionCommandBuilder EnableAll()
        {
            _commands.Add(new TransactionCommandArgsDto { Command = Global });
            return this;
        }

        public TransactionCommandBuilder SetUnCondionol(List<TransactionCommandArgsDto> exceptions)
        {
            foreach (var exception in exceptions ?? new List<TransactionCommandArgsDto>())
            {
                exception.IsException = true;
                _commands.Add(exception);
            }
            return this;
        }

        public List<TransactionCommandArgsDto> Build() => _commands;
    }
}
