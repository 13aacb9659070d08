-- login records of the connector's users: one a user, holding the logged-in session's context id
CREATE TABLE IF NOT EXISTS SCCONNLOGIN (USERID TEXT PRIMARY KEY, CONTEXTID TEXT NOT NULL, LOGINDATE TEXT NOT NULL);
