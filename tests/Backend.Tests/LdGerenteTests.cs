/*
 * Checks LdGerente.IncluiDados on manager 570001. It covers an insert, a change of name, e-mail,
 * user and active flag, a search, and a delete line that holds only the code.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdGerenteTests
  {
    // A line in the layout that LdGerente.IncluiDados reads.
    static string Linha(int Codigo, string Nome, string Email, string UserAd, string Ativo)
    {
      // The code takes 10 digits; name, e-mail and user are each padded to 60; one flag character
      // follows, 191 characters in all.
      return Codigo.ToString("D10") + Nome.PadRight(60) + Email.PadRight(60) + UserAd.PadRight(60) + Ativo;
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      LdGerente Gerente = new LdGerente();
      Assert.True(Gerente.IncluiDados(Teste.Linha("I", Linha(570001, "Ana Souza", "ana@exemplo.com", "asouza", "S")), Teste.Banco), Gerente.Erro.Count > 0 ? Gerente.Erro[0].ToString() : "");

      LdGerente Lido = new LdGerente { CodGerente = 570001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      // The values come back without the padding spaces, and S reads as Ativo true.
      Assert.Equal(("Ana Souza", "ana@exemplo.com", "asouza", true), (Lido.NomeGerente, Lido.EmailGerente, Lido.UserAd, Lido.Ativo));

      Assert.True(Gerente.IncluiDados(Teste.Linha("A", Linha(570001, "Ana Lima", "ana.lima@exemplo.com", "alima", "N")), Teste.Banco), Gerente.Erro.Count > 0 ? Gerente.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      // N reads as Ativo false.
      Assert.Equal(("Ana Lima", "ana.lima@exemplo.com", "alima", false), (Lido.NomeGerente, Lido.EmailGerente, Lido.UserAd, Lido.Ativo));

      Assert.Single(new LdGerente().Pesquisa("570001", Teste.Banco).Tables[0].Rows);

      Assert.True(Gerente.IncluiDados(Teste.Linha("D", 570001.ToString("D10")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_gerente WHERE CodGerente=570001").Rows);
    }
  }
}
