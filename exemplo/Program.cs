using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;

// Imports an interface file through IncluiDados of one class of Tabelas:
//   dotnet run --project exemplo -- <Classe> <Banco> <arquivo>
// Each line of the file is the Operacao letter followed by the Dados text. Prints the number and
// Erro of each line that returns false.
class Program
{
  static int Main(string[] args)
  {
    if (args.Length != 3)
    {
      Console.Error.WriteLine("uso: dotnet run --project exemplo -- <Classe> <Banco> <arquivo>");
      return 1;
    }
    Type Tipo = typeof(Tabelas.OrdemCompra).Assembly.GetType("Tabelas." + args[0], true);
    MethodInfo IncluiDados = Tipo.GetMethod("IncluiDados", new Type[] { typeof(DataRow), typeof(string) });
    object Tabela = Activator.CreateInstance(Tipo);
    DataTable Linhas = new DataTable();
    Linhas.Columns.Add("Operacao");
    Linhas.Columns.Add("Dados");

    int Numero = 0;
    foreach (string Texto in File.ReadLines(args[2]))
    {
      Numero++;
      DataRow Linha = Linhas.Rows.Add(Texto.Substring(0, 1), Texto.Substring(1));
      if (!(bool)IncluiDados.Invoke(Tabela, new object[] { Linha, args[1] }))
        foreach (object Erro in (ArrayList)Tipo.GetProperty("Erro").GetValue(Tabela))
          Console.WriteLine("linha " + Numero + ": " + Erro);
    }
    return 0;
  }
}
