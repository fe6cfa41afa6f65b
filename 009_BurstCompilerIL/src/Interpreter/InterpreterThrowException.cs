/*
 * Carries an exception raised by interpreted IL code: the IL exception type, an optional message
 * and the interpreter's call trace. The host can rethrow it as a real .NET exception through
 * ThrowException, which finds the type by reflection and builds an instance from a public
 * constructor. It can also show it through Message, which renders the throw as source-like text.
 */
using System;
using System.Collections.Generic;
using Burst.Compiler.IL.Syntax;

#nullable enable

namespace Burst.Compiler.IL.Interpreter
{
    public class InterpreterThrowException : Exception
    {
        public ILType ExceptionType {private set; get;}
        public string? ExceptionMessage {private set; get;}
        public List<string> InterpreterStackTrace {private set; get;}

        public InterpreterThrowException(ILType excTy, List<string> trace, string? msg = null)
        {
            this.ExceptionType = excTy;
            this.InterpreterStackTrace = trace;
            this.ExceptionMessage = msg;
        }

        public void ThrowException()
        {
            // Type.GetType with a name that is not assembly-qualified only searches the calling
            // assembly and the core library, so other types come back null and take this error
            // path.
            Type? ExceptionTy = Type.GetType(this.ExceptionType.FullName!);
            if(ExceptionTy is null)
            {
                throw new InvalidOperationException(
                    $"Couldn't instantiate and throw exception: {this.ExceptionType.Name}"
                );
            }
            System.Reflection.ConstructorInfo[] Constructors = ExceptionTy.GetConstructors();

            // The argument count selects the constructor: zero when there is no message, one
            // string otherwise.
            object[] Args;
            if(this.ExceptionMessage is null)
            {
                Args = new object[0];
            }
            else
            {
                Args = new object[] { this.ExceptionMessage };
            }

            // The first public constructor with the matching parameter count is used; its
            // parameter types are not compared with the arguments.
            foreach(System.Reflection.ConstructorInfo Constructor in Constructors)
            {
                if(Constructor.GetParameters().Length == Args.Length)
                {
                    Exception InstantiatedExc = (Exception) Constructor.Invoke(Args);
                    throw InstantiatedExc;
                }
            }

            // Reached when no public constructor has the needed number of parameters.
            throw new InvalidOperationException(
                $"Couldn't instantiate and throw exception: {this.ExceptionType.Name}"
            );
        }

        /// <summary>
        /// With type name ArgumentException, message bad and trace [Foo, Bar], this gives `throw
        /// new ArgumentException("bad");` followed by the lines "  at Foo" and "  at Bar".
        /// </summary>
        public override string Message {
            get {
                string ExtraInfo;
                if(this.ExceptionMessage is null)
                {
                    ExtraInfo = "";
                }
                else
                {
                    ExtraInfo = $"\"{this.ExceptionMessage}\"";
                }

                System.Text.StringBuilder Builder = new System.Text.StringBuilder();
                foreach(string Entry in this.InterpreterStackTrace)
                {
                    Builder.AppendLine($"  at {Entry}");
                }

                return $"throw new {this.ExceptionType.Name}({ExtraInfo});\n{Builder}";
            }
        }
    }
}
