/*
 * Describes serial commands as data. A Commands record holds a command's identifier, its kind, its
 * name, its direction, and the count and types of its input and output arguments. CommandList
 * fills a private list with such records, and C4DCommands_Template pairs one record with an input
 * array.
 */
using System.Collections.Generic;

namespace C4DSerial
{

  internal class CommandList
  {

    public CommandList()
    {
      // Declares "name" as a plain command that only returns data, with no inputs and one string
      // output.
      mCommandList.Add(new Commands(Commands.CommandE.NameE, Commands.CommandType.CommandE, "name", Commands.InOutOptionsE.OutOnlyE, 0, null, 1, new[] { Commands.DataTypesE.StringE }));
    
    }

    List<Commands> mCommandList = new List<Commands>();
  }

  public class Commands
  {

    public enum CommandE
    {
      NameE,

    }

    public enum CommandType
    {
      CommandE,
      ChannelCommandE,
    }

    public enum DataTypesE
    {
      BoolE,
      Int16E,
      FloatE,
      DoubleE,
      StringE,
      NONE,
    }

    public enum InOutOptionsE
    {
      InOnlyE,
      OutOnlyE,
      BothE,
    }

    /// <summary>
    /// Identifier, name, direction and argument descriptions are all set once by the constructor
    /// from its parameters.
    /// </summary>
    public Commands.CommandE mCommand;
    public string CommandName { get; set; }
    public Commands.InOutOptionsE mDirection; // 0 in 1 out 2 both
    public short mInputArguments;
    /// <summary>
    /// Element types of the inputs; the "name" entry passes null here together with zero inputs.
    /// </summary>
    public DataTypesE[] mInputTypes;
    public short mOutputArguments;
    public DataTypesE[] mOutputTypes;

    public Commands.CommandType mCommandType;


    public Commands(Commands.CommandE command, Commands.CommandType commandType, string name, InOutOptionsE direction, short inputArguments, DataTypesE[] inputTypes, short outputArguments, DataTypesE[] outputTypes)
    {
      mCommand = command;
      CommandName = name;
      mDirection = direction;
      mInputArguments = inputArguments;
      mInputTypes = inputTypes;
      mOutputArguments = outputArguments;
      mOutputTypes = outputTypes;
      mCommandType = commandType;
    }

    bool SetCommand(Commands.CommandE command, object[] input)
    {
      return true;
    }

    bool SetCommand(Commands.CommandE command, out object[] output)
    {
      output = null;
      return true;
    }
  }

  class C4DCommands_Template
  {

    Commands mCommands;
    object[] mInput;

    C4DCommands_Template(Commands commands, object[] input)
    {   
      mCommands = commands;
      mInput = input;
    }

  }
}
