/*
 * Runs one ContaContab record through IncluiDados as insert, update and delete. After each change
 * it reads the record back by its three-part key with Localizar, and it confirms the delete with
 * Teste.Consulta.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ContaContabTests
  {
    // A line in the layout that ContaContab.IncluiDados reads.
    static string Linha(string Titulo, string ContaContabil, int Estado)
    {
      // The key is fixed: CtCodigo and ScCodigo of eight characters each and the one-digit
      // EpCodigo 3. Only the title (32), the account (17) and the one-digit Estado vary, so every
      // line names the same row.
      return "3CT00001" + "3SC00001" + "3" + Titulo.PadRight(32) + ContaContabil.PadRight(17) + Estado;
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      ContaContab Conta = new ContaContab();
      Assert.True(Conta.IncluiDados(Teste.Linha("I", Linha("Fornecedores", "2.1.01", 1)), Teste.Banco), Conta.Erro.Count > 0 ? Conta.Erro[0].ToString() : "");

      ContaContab Lida = new ContaContab { CtCodigo = "3CT00001", ScCodigo = "3SC00001", EpCodigo = 3 };
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("3CT00001", "3SC00001", 3, "Fornecedores", "2.1.01", 1), (Lida.CtCodigo, Lida.ScCodigo, Lida.EpCodigo, Lida.Titulo, Lida.ContaContabil, Lida.Estado));

      Assert.True(Conta.IncluiDados(Teste.Linha("A", Linha("Clientes", "1.1.02", 2)), Teste.Banco), Conta.Erro.Count > 0 ? Conta.Erro[0].ToString() : "");
      Assert.True(Lida.Localizar(Teste.Banco));
      Assert.Equal(("Clientes", "1.1.02", 2), (Lida.Titulo, Lida.ContaContabil, Lida.Estado));

      Assert.True(Conta.IncluiDados(Teste.Linha("D", Linha("", "", 0)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_conta_contab WHERE CtCodigo='3CT00001'").Rows);
    }
  }
}
