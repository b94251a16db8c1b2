/*
 * Maintains rows of ldp_ld_dados_gerente_setor, a table whose six integer columns together form
 * each row's key, so a row is only ever added or removed and never updated. Callers set the six
 * Cod properties and call Incluir, Excluir or Localizar, passing the database name in Banco.
 * IncluiDados does the same work from an import row by slicing the codes out of its "Dados" text.
 * Failures come back as false or null, with a message left in Erro. Localizar and Pesquisa keep
 * their result in DsLdDadosGerenteSetor, which is the dataset the "mod" check of Validar reads.
 */
using System;
using System.Data;
using System.Collections;
using Util;
using dba;

namespace Tabelas
{
    public class LdDadosGerenteSetor
    {
        private string Sql = "";
        /// <summary>
        /// One data-access object serves every call on this instance. After each execution its
        /// Erros list decides success, and usually only its first entry is copied into this class's
        /// messages.
        /// </summary>
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Holds the last result of Localizar or Pesquisa. It starts with no tables, which is how
        /// Validar tells that no lookup has run yet.
        /// </summary>
        private DataSet DsLdDadosGerenteSetor = new DataSet();
        /// <summary>
        /// Holds the messages of the most recent operation. Incluir, Excluir, Pesquisa and
        /// Localizar clear it on entry, but IncluiDados does not.
        /// </summary>
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();


        /// <summary>
        /// Cananl PK,U1,FK1
        /// </summary>
        int _CodCanal = 0;

        /// <summary>
        /// Regiao PK,U1,FK1
        /// </summary>
        int _CodRegiao = 0;

        /// <summary>
        /// Area PK,U1,FK1
        /// </summary>
        int _CodArea = 0;

        /// <summary>
        /// SubCanal PK,U1,FK1
        /// </summary>
        int _CodSubCanal = 0;

        /// <summary>
        /// Setor PK,U1,FK1
        /// </summary>
        int _CodSetor = 0;

        /// <summary>
        /// Gerente PK,U1,FK1
        /// </summary>
        int _CodGerente = 0;



        /// <summary>
        /// Gerente PK,U1,FK1
        /// </summary>
        public int CodGerente
        {
            get { return this._CodGerente; }
            set { this._CodGerente = value; }
        }



        /// <summary>
        /// Cananl PK,U1,FK1
        /// </summary>
        public int CodCanal
        {
            get { return this._CodCanal; }
            set { this._CodCanal = value; }
        }


        /// <summary>
        /// Regiao PK,U1,FK1
        /// </summary>
        public int CodRegiao
        {
            get { return this._CodRegiao; }
            set { this._CodRegiao = value; }
        }


        /// <summary>
        /// Area PK,U1,FK1
        /// </summary>
        public int CodArea
        {
            get { return this._CodArea; }
            set { this._CodArea = value; }
        }


        /// <summary>
        /// SubCanal PK,U1,FK1
        /// </summary>
        public int CodSubCanal
        {
            get { return this._CodSubCanal; }
            set { this._CodSubCanal = value; }
        }


        /// <summary>
        /// Setor PK,U1,FK1
        /// </summary>
        public int CodSetor
        {
            get { return this._CodSetor; }
            set { this._CodSetor = value; }
        }


        /// <summary>
        /// Returns the live list rather than a copy, so a caller that clears it or adds to it
        /// changes what later methods report. Assigning a list replaces the one the methods write
        /// to.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }


        /// <summary>
        /// Adds the row keyed by the six current Cod values. Validar first looks the key up, so a
        /// duplicate is refused with a message before the INSERT runs. The values are passed
        /// through addParam as parameters.
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("add", Banco))
            {
                return false;
            }

            Sql = "INSERT INTO ldp_ld_dados_gerente_setor (CodCanal,CodRegiao,CodArea,CodSubCanal,CodSetor,CodGerente)      VALUES                 (@CodCanal,@CodRegiao,@CodArea,@CodSubCanal,@CodSetor,@CodGerente) ";
            dbAcess.addParam("@CodCanal", CodCanal);
            dbAcess.addParam("@CodRegiao", CodRegiao);
            dbAcess.addParam("@CodArea", CodArea);
            dbAcess.addParam("@CodSubCanal", CodSubCanal);
            dbAcess.addParam("@CodSetor", CodSetor);
            dbAcess.addParam("@CodGerente", CodGerente);
            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdDadosGerenteSetor.Incluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Removes the row that matches all six Cod values. Validar("del") runs neither of its
        /// checks, so nothing is looked up first. If no row matches, the DELETE still runs and the
        /// method returns true unless the database reports an error.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("del", Banco))
            {
                return false;
            }

            // Deleta registro principal
            Sql = " DELETE FROM ldp_ld_dados_gerente_setor  WHERE CodCanal=@CodCanal AND CodRegiao=@CodRegiao AND CodArea=@CodArea AND CodSubCanal=@CodSubCanal AND CodSetor=@CodSetor AND CodGerente=@CodGerente";
            dbAcess.addParam("@CodCanal", CodCanal);
            dbAcess.addParam("@CodRegiao", CodRegiao);
            dbAcess.addParam("@CodArea", CodArea);
            dbAcess.addParam("@CodSubCanal", CodSubCanal);
            dbAcess.addParam("@CodSetor", CodSetor);
            dbAcess.addParam("@CodGerente", CodGerente);
            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdDadosGerenteSetor.Excluir: " + dbAcess.Erros[0]);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns false with a message when a check fails. "mod" only inspects
        /// DsLdDadosGerenteSetor, so it passes whenever the last Localizar or Pesquisa found any
        /// row. "add" queries the table for the key, and any other Status returns true.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
            Erros.Clear();
            
            DataSet Ds;

            if (Status == "mod")
            {
                if (DsLdDadosGerenteSetor.Tables.Count == 0)
                {
                    Erros.Add("LdDadosGerenteSetor.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
             
                if (DsLdDadosGerenteSetor.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("LdDadosGerenteSetor.Validar: LdDadosMetasRmv nao encontrado");
                    return false;
                }

            }
            if (Status == "add")
            {
                Ds = new DataSet();
                Sql = "SELECT CodCanal,CodRegiao,CodArea,CodSubCanal,CodSetor,CodGerente FROM ldp_ld_dados_gerente_setor  WHERE CodCanal=" + CodCanal + " AND CodRegiao=" + CodRegiao + " AND CodArea=" + CodArea + " AND CodSubCanal=" + CodSubCanal + " AND CodSetor=" + CodSetor + " AND CodGerente=" + CodGerente +" ";
                Ds = dbAcess.execSql(Sql, Banco);
                // On a query error this copies every database message, not only the first.
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                // Reading Tables[0] relies on execSql returning a table whenever it reports no
                // error. Any row found means the key exists, and the insert is refused.
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("LdDadosGerenteSetor.Validar: LdDadosMetasRmv ja cadastrado");
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Este metodo faz uma pesquisa na tabela ldp_ld_dados_gerente_setor 
        /// </summary>
        /// <param name="codCanal">int (pk,U1,fk1)</param>
        /// <param name="codRegiao">int (pk,U1,fk1)</param>
        /// <param name="codArea">int (pk,U1,fk1)</param>
        /// <param name="codSubCanal">int (pk,U1,fk1)</param>
        /// <param name="codSetor">int (pk,U1,fk1)</param>
        /// <param name="CodGerente">int (pk,U1,fk1)</param>
        /// <returns>System.Data.DataSet</returns>
        public DataSet Pesquisa(int codCanal, int codRegiao, int codArea, int codSubCanal, int codSetor, int CodGerente, string Banco)
        {
            // Besides returning the result, this also replaces DsLdDadosGerenteSetor, so a later
            // Validar("mod") sees it. The properties are left untouched, and a database error
            // returns null rather than an empty set.
            Erros.Clear();
            Sql = "SELECT CodCanal,CodRegiao,CodArea,CodSubCanal,CodSetor,CodGerente FROM ldp_ld_dados_gerente_setor  WHERE CodCanal=" + codCanal + " AND CodRegiao=" + codRegiao + " AND CodArea=" + codArea + " AND CodSubCanal=" + codSubCanal + " AND CodSetor=" + codSetor + " AND CodGerente=" + CodGerente + " ";
            DsLdDadosGerenteSetor = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdDadosMetasRmv.Pesquisar: " + dbAcess.Erros[0]);
                return null;
            }
            return DsLdDadosGerenteSetor;
        }


        /// <summary>
        /// Looks up the row for the current Cod values and, when one is found, copies it back
        /// through CarregaAtributos. It returns false both on a query error and when no row
        /// matches, and IncluiDados treats either case as "not present".
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsLdDadosGerenteSetor = new DataSet();
            Erros.Clear();

            Sql = "SELECT CodCanal,CodRegiao,CodArea,CodSubCanal,CodSetor,CodGerente FROM ldp_ld_dados_gerente_setor  WHERE CodCanal=" + CodCanal + " AND CodRegiao=" + CodRegiao + " AND CodArea=" + CodArea + " AND CodSubCanal=" + CodSubCanal + " AND CodSetor=" + CodSetor + " AND CodGerente=" + CodGerente + " ";
            DsLdDadosGerenteSetor = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdDadosGerenteSetor.Localizar: " + dbAcess.Erros[0]);
                return false;
            }

            if (!CarregaAtributos())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the first row into the six properties. Because Localizar matches the full key,
        /// the copied values equal those already set, so the practical effect is to confirm that a
        /// row exists.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsLdDadosGerenteSetor.Tables.Count == 0)
            {
                Erros.Add("LdDadosGerenteSetor.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            if (DsLdDadosGerenteSetor.Tables[0].Rows.Count == 0)
            {
                Erros.Add("LdDadosGerenteSetor.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            // If the column lookup or Funcoes.getInt throws, the exception becomes a message and
            // false. Properties assigned before the throw keep their new values.
            try
            {
                CodCanal = Funcoes.getInt(DsLdDadosGerenteSetor.Tables[0].Rows[0]["CodCanal"]);
                CodRegiao = Funcoes.getInt(DsLdDadosGerenteSetor.Tables[0].Rows[0]["CodRegiao"]);
                CodArea = Funcoes.getInt(DsLdDadosGerenteSetor.Tables[0].Rows[0]["CodArea"]);
                CodSubCanal = Funcoes.getInt(DsLdDadosGerenteSetor.Tables[0].Rows[0]["CodSubCanal"]);
                CodSetor = Funcoes.getInt(DsLdDadosGerenteSetor.Tables[0].Rows[0]["CodSetor"]);
                CodGerente = Funcoes.getInt(DsLdDadosGerenteSetor.Tables[0].Rows[0]["CodGerente"]);
            }
            catch (Exception e)
            {
                Erros.Add("LdDadosGerenteSetor.CarregaAtributos: " + e.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies one import record in which "Dados" holds six ten-character code fields at
        /// offsets 0, 10, 20, 30, 40 and 50; a string shorter than 60 characters is reported in
        /// Erro.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool Existe = false;
            try
            {
                // Each code is a ten-character slice, at 0-9, 10-19 and so on up to 50-59;
                // CodSetor, for example, comes from characters 40 to 49.
                CodCanal = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 10));
                CodRegiao = Funcoes.getInt(drDados["Dados"].ToString().Substring(10, 10));
                CodArea = Funcoes.getInt(drDados["Dados"].ToString().Substring(20, 10));
                CodSubCanal = Funcoes.getInt(drDados["Dados"].ToString().Substring(30, 10));
                CodSetor = Funcoes.getInt(drDados["Dados"].ToString().Substring(40, 10));
                CodGerente = Funcoes.getInt(drDados["Dados"].ToString().Substring(50, 10));
            }
            catch (Exception e)
            {
                // Clearing here leaves only the parse message in Erro, since nothing earlier in
                // this method cleared it.
                Erro.Clear();
                Erro.Add("LdDadosGerenteSetor.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Exclusão
            if (drDados["Operacao"].ToString() == "D")
            {
                // Reached only when "Operacao" is exactly "D". Any other value, including "d" or
                // an empty string, takes the add path below.
                if (!Excluir(Banco))
                {
                    return false;
                }

                return true;
            }

            // Alteração
            if (Localizar(Banco))
            {
                // Every column is part of the key, so a row that already exists needs no update
                // and is left as it is.
                Existe = true;
            }
          
            // A failed Localizar, whether the row is missing or the query failed, leads to
            // Incluir. Incluir clears Erro first, so Localizar's message is not kept.
            if (!Existe)
            {
                if (!Incluir(Banco))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
